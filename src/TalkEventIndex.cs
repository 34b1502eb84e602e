/*
 * Only holds inspector references to a face sprite, talk label and button.
 */
using UnityEngine;

public class TalkEventIndex : MonoBehaviour
{
	public UISprite faceSprite;

	public UILabel talkLabel;

	public TouchMessage okButton;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
