using UnityEngine;

/// <summary>
/// Holds the title and value labels of one record row.
/// </summary>
public class RecordIndex : MonoBehaviour {
	public	UILabel		titleText;
	public	UILabel		valueText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
