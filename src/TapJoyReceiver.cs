using UnityEngine;

/// <summary>
/// Receives Tapjoy's answer to GetTapPoints: the earned points go to Soul and the saved total, then MainManager's message shows them.
/// </summary>
public class TapJoyReceiver : MonoBehaviour
{
	void TapPointsLoaded(string message)
	{
		int tapPoints;
		if (!int.TryParse(message, out tapPoints) || tapPoints <= 0) return;
		SaveData.instance.data.diamondPoint += tapPoints;
		SaveData.instance.data.tapJoyPoints += tapPoints;
		SaveData.instance.Save();
		MainManager.instance.OpenTapJoyMessage(tapPoints);
	}
}
