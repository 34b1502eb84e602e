// Stand-in for NGUI's UIPanel: only the clip range.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; }
}
