/*
 * This holds a progress value per game mode and stage, which ORMAccess.UpdateStage upserts.
 */
using UnityEngine;
using SimpleSQL;

public class Tbl_Stage
{
	[SimpleSQL.PrimaryKey]
	public int Game_Mode { get; set; }
	public int Stage_Id { get; set; }
	public int Stage_Data { get; set; }
}
