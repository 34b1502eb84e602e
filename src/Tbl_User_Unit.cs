/*
 * This is an owned unit row; an isdeck above 0 marks a deck slot and orders GetDeckUnit.
 */
using UnityEngine;
using SimpleSQL;
public class Tbl_User_Unit {
	public int id { get; set; }
	public int unit_id { get; set; }
	public int unit_level { get; set; }
	public int isdeck { get; set; }
	public int arms { get; set; }	
	public int exp { get; set; }
}
