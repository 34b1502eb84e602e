using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On a tap, sends each entry's methodName (with its stringParam, as CountDown does) to its sendObject,
/// while onClickFlag is on.
/// </summary>
public class TouchMessage : MonoBehaviour
{
	[System.Serializable]
	public class SendObject : CountDown.SendObject
	{
	}

	public List<SendObject> sendObjects = new List<SendObject>();
	public bool onClickFlag = true;

	void OnClick()
	{
		if (!onClickFlag)
		{
			return;
		}
		for (int i = 0; i < sendObjects.Count; i++)
		{
			if (sendObjects[i].sendObject != null)
			{
				sendObjects[i].sendObject.SendMessage(sendObjects[i].methodName, sendObjects[i].stringParam, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
