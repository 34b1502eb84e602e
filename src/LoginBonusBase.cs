/*
 * Holds references to the four sprites that make up one login-bonus entry.
 */
using UnityEngine;

public class LoginBonusBase : MonoBehaviour {
	public UISprite icon;
	public UISprite frame;
	public UISprite check;
	public UISprite filter;
}
