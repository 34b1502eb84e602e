// Stand-in for NGUI's UIInput: the typed text and the hint shown when empty.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public string defaultText { get; set; }

	/// <summary>Typed characters, as NGUI's UICamera sends them: each is appended, '\b' takes the last one back (host: send OBJECT OnInput TEXT).</summary>
	void OnInput(string input)
	{
		foreach (char c in input ?? "")
		{
			if (c == '\b') { if (mText.Length > 0) mText = mText.Substring(0, mText.Length - 1); }
			else mText += c;
		}
	}
}
