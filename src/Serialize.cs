using UnityEngine;

/// <summary>
/// Writes what is kept in PlayerPrefs.
/// </summary>
public static class Serialize
{
	public static void Commit()
	{
		PlayerPrefs.Save();
	}
}
