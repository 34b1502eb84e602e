using UnityEngine;

/// <summary>
/// A method to call later on a target by SendMessage.
/// </summary>
[System.Serializable]
public class CallMethod
{
	public GameObject target;
	public string methodName;
	public string parameter;

	public CallMethod(GameObject target, string methodName, string parameter)
	{
		this.target = target;
		this.methodName = methodName;
		this.parameter = parameter;
	}

	/// <summary>
	/// Sends methodName to target, with parameter unless it is empty.
	/// </summary>
	public void Call()
	{
		if (target == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(parameter))
		{
			target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}
	}
}
