/*
 * This one shape is read from mst_enemy, mst_enemy_normal or mst_enemy_hard through GetEnemyEasy,
 * GetEnemyNormal and GetEnemyHard in ORMAccessMst.
 */
using UnityEngine;
using SimpleSQL;
public class Mst_Enemy
{
	[SimpleSQL.PrimaryKey]
	public int id { get; set; }
	public int imageId { get; set; }
	public int hp { get; set; }
	public int attack { get; set; }
	public int at_count { get; set; }
	public int speed { get; set; }
	public int wait { get; set; }
	public int move_type { get; set; }
	public int range { get; set; }
	public int special1 { get; set; }
	public int special2 { get; set; }
	public int special3 { get; set; }
}
