using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The chosen stage and world (100 stages a world, -1 = none) and the star lists of the two modes.
/// </summary>
public class WorldManager
{
	public enum Mode
	{
		Normal,
		Difficult
	}

	public static Mode worldMode = Mode.Normal;
	public static bool DebugUser;

	private static int stageNumber = -1;
	private static int worldNumber = -1;

	public static void SetStageNumber(int stage)
	{
		stageNumber = stage;
	}

	public static int GetStageNumber()
	{
		return stageNumber;
	}

	public static void SetWorldNumber(int world)
	{
		worldNumber = world;
	}

	public static int GetWorldNumber()
	{
		return worldNumber;
	}

	/// <summary>
	/// Number of map stages in mst_stage (special stages 1000 and up not counted).
	/// </summary>
	public static int GetStageTotal()
	{
		return SaveData.instance.oRMAccessMst.GetNormalStageCount();
	}

	/// <summary>
	/// Stars of each stage of the current mode, stage 1 first (value > 0 = cleared).
	/// </summary>
	public static List<int> GetStageStars()
	{
		if (worldMode == Mode.Difficult)
		{
			return SaveData.instance.stageStarsData.difficult;
		}
		return SaveData.instance.data.stageStars;
	}

	public static int GetStageStarsCount()
	{
		return GetStageStars().Count;
	}

	/// <summary>
	/// Sum of the stars of the current mode.
	/// </summary>
	public static int getStageStarsNumAll()
	{
		int total = 0;
		foreach (int stars in GetStageStars())
		{
			total += stars;
		}
		return total;
	}

	public static string GetStageName()
	{
		return stageNumber.ToString("000");
	}

	public static string GetBackgroundSpriteName()
	{
		return "bg_world_" + (worldNumber + 1);
	}

	/// <summary>
	/// Reads the stars of both modes from Tbl_Stage (game mode 0 Normal, 1 Difficult).
	/// </summary>
	public static void LoadStageData()
	{
		if (SaveData.instance.oRMAccess == null || SaveData.instance.oRMAccess.dbManager == null)
		{
			return;
		}
		if (SaveData.instance.stageStarsData == null)
		{
			SaveData.instance.stageStarsData = new SaveData.StageStarsData();
		}
		LoadStars(0, SaveData.instance.data.stageStars);
		LoadStars(1, SaveData.instance.stageStarsData.difficult);
	}

	private static void LoadStars(int gameMode, List<int> stars)
	{
		stars.Clear();
		foreach (Tbl_Stage stage in SaveData.instance.oRMAccess.GetStageList(gameMode))
		{
			// Special stages (1000 and up) are not in the list.
			if (stage.Stage_Id < 1 || stage.Stage_Id >= 1000)
			{
				continue;
			}
			while (stars.Count < stage.Stage_Id)
			{
				stars.Add(0);
			}
			stars[stage.Stage_Id - 1] = stage.Stage_Data;
		}
	}

	public static void InitDebugDevice()
	{
	}
}
