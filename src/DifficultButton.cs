using UnityEngine;

/// <summary>
/// Easy, Normal or Hard button of the ready window.
/// </summary>
public class DifficultButton : MonoBehaviour
{
	public UISprite icon;
	public UISprite fillter;
	public BoxCollider colider;
}
