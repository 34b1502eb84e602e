using UnityEngine;

/// <summary>
/// Life spent to play: PlayAnimation takes one life, saves, then sends callbackMethod to callbackTarget.
/// </summary>
public class Heart : MonoBehaviour
{
	public void PlayAnimation(GameObject callbackTarget, string callbackMethod, GameObject button)
	{
		SaveData.instance.data.chancePoint--;
		SaveData.instance.Save();
		callbackTarget.SendMessage(callbackMethod, SendMessageOptions.DontRequireReceiver);
	}
}
