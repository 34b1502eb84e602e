// Stand-in for NGUI's UICamera: the two statics the game reads; the host sets them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Vector2 lastTouchPosition;
	public static Camera currentCamera;
}
