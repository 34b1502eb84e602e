/*
 * This holds a string value stored under Id, which ORMAccess upserts.
 */
using UnityEngine;
using SimpleSQL;
public class Tbl_Data_Str
{
	[SimpleSQL.PrimaryKey]
	public int Id { get; set; }
	public string Data { get; set; }
}
