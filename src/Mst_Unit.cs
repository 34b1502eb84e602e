/*
 * There is one row of mst_unit per unit and level: ORMAccessMst.GetUnit matches both unit_id and
 * level. GetUnitExpTable selects only level and nextlevel, in level order, and leaves the other
 * properties at their defaults.
 */
using UnityEngine;
using SimpleSQL;
public class Mst_Unit
{
	[SimpleSQL.PrimaryKey]
	public int unit_id { get; set; }
	public int level { get; set; }
	public string name_jp { get; set; }
	public string name_en { get; set; }
	public int imageId { get; set; }
	public int rank { get; set; }
	public int hp { get; set; }
	public int attack { get; set; }
	public int attack_count { get; set; }
	public int attack_speed { get; set; }
	public int knockback { get; set; }
	public int speed { get; set; }
	public int atack_type { get; set; }
	public int sp_type { get; set; }
	public int sp { get; set; }
	public int sp2 { get; set; }
	public string description_jp { get; set; }
	public string description_en { get; set; }
	public int nextlevel { get; set; }
}
