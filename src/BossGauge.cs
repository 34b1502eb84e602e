using UnityEngine;

/// <summary>
/// Holds the face and gauge sprites for the boss display; it has no behaviour of its own.
/// </summary>
public class BossGauge : MonoBehaviour 
{
	public UISprite face;
	public UISprite gauge;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
