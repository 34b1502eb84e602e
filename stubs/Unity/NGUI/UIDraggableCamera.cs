// Stand-in for NGUI's UIDraggableCamera: a marker component; dragging is done by the game's code.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
}
