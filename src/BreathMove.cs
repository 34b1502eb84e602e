using UnityEngine;

/// <summary>
/// Breathing motion of a sprite, on while the component is enabled.
/// </summary>
public class BreathMove : MonoBehaviour
{
}
