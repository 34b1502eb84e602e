using UnityEngine;

/// <summary>
/// The wall behind the lanes; enemies attack it while hitpoint is above 0.
/// </summary>
public class Wall : MonoBehaviour
{
	public int hitpoint;

	public void Damage()
	{
		hitpoint--;
	}
}
