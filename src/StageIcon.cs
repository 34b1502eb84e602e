using UnityEngine;

/// <summary>
/// Icon of one stage on the map; its GameObject name is the stage number.
/// </summary>
public class StageIcon : MonoBehaviour
{
	public UISprite sprite;

	public void Init()
	{
	}
}
