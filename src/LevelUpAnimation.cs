using UnityEngine;

/// <summary>
/// Level-up mark of a unit on the result screen.
/// </summary>
public class LevelUpAnimation : MonoBehaviour
{
	public void Play()
	{
	}
}
