/*
 * This is an owned arms row whose unit field names the holder, written by ORMAccess.UpdateArms.
 */
using UnityEngine;
using SimpleSQL;
public class Tbl_User_Arms {
	[SimpleSQL.PrimaryKey]
	public int id { get; set; }
	public int arms_id { get; set; }
	public int unit { get; set; }
}
