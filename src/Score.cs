using UnityEngine;

/// <summary>
/// Shows an animated number that moves toward currentValue.
/// </summary>
public class Score : MonoBehaviour {
	public UILabel numberLabel;
	public int currentValue;
	private float workValue;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Closes half the remaining gap each frame: counting from 0 to 100 shows 50, 75, 87 and so
		// on.
		workValue += ((float)currentValue - workValue) * 0.5f;
		// Snaps once within 1 of the target, because halving alone would never reach it. A lower
		// target snaps at once, so the count only animates upward.
		if ((float)currentValue - 1 <= workValue)
			workValue = currentValue;

		numberLabel.text = ((int)workValue).ToString();
	}
}
