/*
 * This is an owned item row, matched by category_id and item_id; use_flag holds a UseFlagType
 * value, and AddDataState reaches state01 to state05 by number.
 */
using UnityEngine;
using SimpleSQL;
using Common;

public class Tbl_User_Item
{
	[SimpleSQL.PrimaryKey]
	public int category_id { get; set; }
	public int item_id { get; set; }
	public int use_flag { get; set; }
	public int state01 { get; set; }
	public int state02 { get; set; }
	public int state03 { get; set; }
	public int state04 { get; set; }
	public int state05 { get; set; }
	public string name { get; set; }

}
