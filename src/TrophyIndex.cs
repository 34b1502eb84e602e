using UnityEngine;

/// <summary>
/// Holds the title label and sprite of one trophy row.
/// </summary>
public class TrophyIndex : MonoBehaviour {
	public	UILabel		titleText;
	public	UISprite	trophy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
