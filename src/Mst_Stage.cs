/*
 * This is a row of mst_stage, read by ORMAccessMst.GetStage and counted by GetStageCount and
 * GetNormalStageCount. It holds five waves, money and exp pairs for each difficulty, and timings
 * for waves 2 to 5.
 */
using UnityEngine;
using SimpleSQL;
public class Mst_Stage
{
	[SimpleSQL.PrimaryKey]
	public int stage { get; set; }
	public int wave1 { get; set; }
	public int wave2 { get; set; }
	public int wave3 { get; set; }
	public int wave4 { get; set; }
	public int wave5 { get; set; }
	public int getmony_easy { get; set; }
	public int getexp_easy { get; set; }
	public int getmony_normal { get; set; }
	public int getexp_normal { get; set; }
	public int getmony_hard { get; set; }
	public int getexp_hard { get; set; }
	public int wave2_time { get; set; }
	public int wave3_time { get; set; }
	public int wave4_time { get; set; }
	public int wave5_time { get; set; }
	public int gameover_count { get; set; }
	public int boss_id { get; set; }
}
