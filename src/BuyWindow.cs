using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Real-money purchase window filled by a BuyButton; a purchase calls buySccessMethodList.
/// </summary>
public class BuyWindow : MessageWindow
{
	public List<CallMethod> buySccessMethodList = new List<CallMethod>();
	public List<CallMethod> buySpecialMethodList;

	public string itemId;
	public string titleJp;
	public string titleEn;
	public UISprite itemSprite;
	public string textJp;
	public string textEn;

	/// <summary>
	/// Buys without showing the window.
	/// </summary>
	public void DirectOpen()
	{
	}

	/// <summary>
	/// Reports a purchase (category is a BuyButton.Category number).
	/// </summary>
	public void SendPurchaseData(int category, int itemNum, int before, int after, int price)
	{
	}
}
