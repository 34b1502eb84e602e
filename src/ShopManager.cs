/*
 * Keeps the shop's new marks in two static arrays and mirrors them to PlayerPrefs, one integer key
 * per index; the Load methods overwrite the arrays in place and the Save methods write every
 * entry, then flush.
 */
using UnityEngine;

/// <summary>
/// "New" marks of the shop's arms and units (1 = new), kept in PlayerPrefs.
/// </summary>
public class ShopManager
{
	public static int[] armsNewFlag = new int[10];
	public static int[] unitNewFlag = new int[16];

	private const string ArmsNewFlagKey = "ShopManager.ArmsNewFlag";
	private const string UnitNewFlagKey = "ShopManager.UnitNewFlag";

	public static void LoadArmsNewFlag()
	{
		Load(ArmsNewFlagKey, armsNewFlag);
	}

	public static void LoadUnitNewFlag()
	{
		Load(UnitNewFlagKey, unitNewFlag);
	}

	public static void SaveArmsNewFlag()
	{
		Save(ArmsNewFlagKey, armsNewFlag);
	}

	public static void SaveUnitNewFlag()
	{
		Save(UnitNewFlagKey, unitNewFlag);
	}

	private static void Load(string key, int[] flags)
	{
		for (int i = 0; i < flags.Length; i++)
		{
			// Index 3 of the unit marks reads key "ShopManager.UnitNewFlag3"; a key never saved
			// gives 0.
			flags[i] = PlayerPrefs.GetInt(key + i, 0);
		}
	}

	private static void Save(string key, int[] flags)
	{
		for (int i = 0; i < flags.Length; i++)
		{
			PlayerPrefs.SetInt(key + i, flags[i]);
		}
		PlayerPrefs.Save();
	}
}
