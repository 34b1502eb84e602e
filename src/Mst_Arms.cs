/*
 * This is a row of the mst_arms table, read by ORMAccessMst.GetArms; a missing id yields a new
 * default instance.
 */
using UnityEngine;
using SimpleSQL;
public class Mst_Arms
{
	[SimpleSQL.PrimaryKey]
	public int id { get; set; }
	public int image_id { get; set; }
	public string name_jp { get; set; }
	public string name_en { get; set; }
	public int hp { get; set; }
	public int attack { get; set; }
	public int wait { get; set; }
	public int move_speed { get; set; }
	public int speed { get; set; }
	public int knockback { get; set; }
}
