/*
 * This is one score row, inserted by UpdateDataScore and read by score, highest first.
 */
using UnityEngine;
public class Tbl_Score{
	public int Score { get; set; }
	public string Name { get; set; }
	public string CountryCode { get; set; }
	public string InsertTime { get; set; }
}
