/*
 * This single-column result receives the state column that AddDataState reads back aliased as id.
 */
using UnityEngine;

public class Tbl_Utility
{
	public int id { get; set; }
}
