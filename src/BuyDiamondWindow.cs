using UnityEngine;
using System.Collections.Generic;
using ObveZa.MonoBehaviour.WWW.Json;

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

	public UILabel titleLabel;
	public BuyConfirmation buyConfirmation;
	public MessageWindow errorWindow;

	/// <summary>
	/// Shows the item in the player's language; the buy button takes one tap until the next Open.
	/// </summary>
	public override void Open()
	{
		bool japanese = MainManager.instance.GetLanguageIsJapanese(false);
		titleLabel.text = japanese ? titleJp : titleEn;
		text = japanese ? textJp : textEn;
		buyConfirmation.price.text = BuyDiamondButton.GetPriceButtonText((BuyDiamondButton.ItemType)itemNo);
		base.Open();
		buyConfirmation.SendMessage("Reset");
	}

	/// <summary>
	/// Buys the item at once: takes itemPrise soul points when there are enough, then calls
	/// buySccessMethodList and saves; with too few it says so and takes nothing.
	/// </summary>
	public void BuyStart()
	{
		Close();
		if (SaveData.instance.data.diamondPoint < itemPrise)
		{
			errorWindow.text = MainManager.instance.GetLanguageIsJapanese(false) ? "Soulが足りません" : "Not enough Soul.";
			errorWindow.Open();
			return;
		}
		SaveData.instance.data.diamondPoint -= itemPrise;
		for (int i = 0; i < buySccessMethodList.Count; i++)
		{
			buySccessMethodList[i].Call();
		}
		SaveData.instance.Save();
	}

	/// <summary>
	/// Reports an item bought with soul points.
	/// </summary>
	public static void SendUserItemsData(int category, int itemId, int itemRank, int addNum, int itemBefore, int itemAfter, int price, int diamondBefore, int diamondAfter)
	{
		JsonOperation json = JsonManager.Create(URL.InsertUserItems,
			"device_id", Global.deviceId,
			"item_category", category.ToString(),
			"item_id", itemId.ToString(),
			"item_rank", itemRank.ToString(),
			"item_num", addNum.ToString(),
			"item_before", itemBefore.ToString(),
			"item_after", itemAfter.ToString(),
			"coin_usage", price.ToString(),
			"coin_before", diamondBefore.ToString(),
			"coin_after", diamondAfter.ToString(),
			"app_ver", "2");
		json.Start();
	}
}
