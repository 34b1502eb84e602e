/*
 * This is a row of mst_group, read by ORMAccessMst.GetGroup; it holds five enemy id and count
 * pairs plus a total, and an unknown group_id yields a default instance.
 */
using UnityEngine;
using SimpleSQL;
public class Mst_Group
{
	[SimpleSQL.PrimaryKey]
	public int group_id { get; set; }
	public int enemy_1 { get; set; }
	public int enemy_1_num { get; set; }
	public int enemy_2 { get; set; }
	public int enemy_2_num { get; set; }
	public int enemy_3 { get; set; }
	public int enemy_3_num { get; set; }
	public int enemy_4 { get; set; }
	public int enemy_4_num { get; set; }
	public int enemy_5 { get; set; }
	public int enemy_5_num { get; set; }
	public int total { get; set; }
}
