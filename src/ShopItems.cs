/*
 * Holds one shop item's number, name, coin and diamond prices, sprite name and conditionsNum, all
 * set through the constructor and left as public fields.
 */
using UnityEngine;

public class ShopItems{
	public ShopItems(
		int itemNo,
		string itemName,
		int coinPrice,
		int diamondPrice,
		string spriteName,
		int conditionsNum
){
		this.itemNo = itemNo;
		this.itemName = itemName;
		this.coinPrice = coinPrice;
		this.diamondPrice = diamondPrice;
		this.spriteName = spriteName;
		this.conditionsNum = conditionsNum;
	}
	
	public int itemNo;
	public string itemName;
	public int coinPrice;
	public int diamondPrice;
	public string spriteName;
	public int conditionsNum;
}
