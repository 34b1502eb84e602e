using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Window that buys an item with soul points (diamondPoint); a purchase calls buySccessMethodList.
/// </summary>
public class BuyDiamondWindow : MessageWindow
{
	/// <summary>
	/// The items sold here; the values are those of BuyButton.Category.
	/// </summary>
	public enum Category
	{
		ContinueTicket = BuyButton.Category.ContinueTicket,
		LifeUp = BuyButton.Category.LifeUp,
		LifeLimitPlus = BuyButton.Category.LifeLimitPlus,
		StageUnlock = BuyButton.Category.StageUnlock
	}

	public int itemNo;
	public List<CallMethod> buySccessMethodList = new List<CallMethod>();

	public string titleJp;
	public string titleEn;
	public UISprite itemSprite;
	public string textJp;
	public string textEn;
	public int itemPrise;
	public bool directFlag;
	public bool faceBookFlag;

	/// <summary>
	/// Buys the item at once.
	/// </summary>
	public void BuyStart()
	{
	}

	/// <summary>
	/// Reports an item bought with soul points.
	/// </summary>
	public static void SendUserItemsData(int category, int arg2, int arg3, int addNum, int itemBefore, int itemAfter, int price, int diamondBefore, int diamondAfter)
	{
	}
}
