using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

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

	public UILabel titleLabel;
	public BuyConfirmation buyConfirmation;
	public MessageWindow errorWindow;

	private string orderNumber;

	/// <summary>
	/// Shows the item in the player's language; the buy button takes one tap until the next Open.
	/// </summary>
	public override void Open()
	{
		bool japanese = MainManager.instance.GetLanguageIsJapanese(false);
		titleLabel.text = japanese ? titleJp : titleEn;
		text = japanese ? textJp : textEn;
		base.Open();
		buyConfirmation.SendMessage("Reset");
	}

	/// <summary>
	/// Buys without showing the window.
	/// </summary>
	public void DirectOpen()
	{
		BuyStart();
	}

	/// <summary>
	/// Asks the store for itemId; when paid, calls buySccessMethodList then buySpecialMethodList,
	/// otherwise says the purchase did not go through.
	/// </summary>
	public void BuyStart()
	{
		Close();
		orderNumber = Billing.Store.Purchase(itemId);
		if (orderNumber == null)
		{
			errorWindow.text = MainManager.instance.GetLanguageIsJapanese(false) ? "購入できませんでした" : "The purchase did not go through.";
			errorWindow.Open();
			return;
		}
		for (int i = 0; i < buySccessMethodList.Count; i++)
		{
			buySccessMethodList[i].Call();
		}
		if (buySpecialMethodList != null)
		{
			for (int i = 0; i < buySpecialMethodList.Count; i++)
			{
				buySpecialMethodList[i].Call();
			}
		}
	}

	/// <summary>
	/// Reports a purchase (category is a BuyButton.Category number).
	/// </summary>
	public void SendPurchaseData(int category, int itemNum, int before, int after, int price)
	{
		JsonOperation json = JsonManager.Create(URL.InsertUserPurchase,
			"device_id", Global.deviceId,
			"item_category", category.ToString(),
			"item_num", itemNum.ToString(),
			"item_before", before.ToString(),
			"item_after", after.ToString(),
			"cash_value", price.ToString(),
			"pruduct_id", itemId,
			"order_number", orderNumber,
			"complete_status", "1",
			"app_ver", "2");
		json.Start();
	}
}
