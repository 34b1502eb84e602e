using UnityEngine;

/// <summary>
/// Holds the labels of one ranking row; the manager clones it and fills each field.
/// </summary>
public class RankingIndex : MonoBehaviour {
	public UILabel rank;
	public UILabel playerName;
	public UILabel point;
	public UILabel country;
	public UISprite countrySprite;
	public UILabel date;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
