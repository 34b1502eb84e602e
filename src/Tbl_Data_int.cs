/*
 * This holds an integer value stored under Id, which ORMAccess upserts.
 */
using UnityEngine;
using SimpleSQL;

public class Tbl_Data_Int
{
	[SimpleSQL.PrimaryKey]
	public int Id { get; set; }
	public int Data { get; set; }
}
