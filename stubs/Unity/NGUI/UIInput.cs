// Stand-in for NGUI's UIInput: the typed text and the hint shown when empty.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public string defaultText { get; set; }
}
