using UnityEngine;

/// <summary>
/// The map's shops, each opened by its button: the Soul items (BuyDiamondButton) in the shop window and the
/// ready window's life buy button share the BuyDiamondWindow; the Soul packs (BuyButton) in the diamond shop
/// window share the BuyWindow.
/// </summary>
public static partial class Scenes
{
	static partial void MapShop(StageSelectManager map)
	{
		BuyDiamondWindow soulWindow = map.lifePointBuyButton.buyDiamondWindow;
		ShopWindow(soulWindow, soulWindow.buyConfirmation, soulWindow.errorWindow, map.transform, "BuyDiamondWindow");
		MapButton("shopButton", map.transform, map.gameObject, "OpenShopWindow");
		MapButton("shopCloseButton", map.shopWindow.transform, map.shopWindow.gameObject, "Close");
		MapButton("diamondShopButton", map.transform, map.gameObject, "OpenDiamondShopWindow");
		MapButton("diamondShopCloseButton", map.diamondShopWindow.transform, map.diamondShopWindow.gameObject, "Close");
		string[] soulItems = { "SoulContinueTicket", "SoulLifeUp", "SoulLifeLimitPlus", "SoulStageUnlock" };
		for (int i = 0; i < soulItems.Length; i++)
		{
			BuyDiamondButton button = Engine.Create(soulItems[i], map.shopWindow.transform).AddComponent<BuyDiamondButton>();
			button.itemType = (BuyDiamondButton.ItemType)i;
			button.buyDiamondWindow = soulWindow;
		}

		BuyWindow storeWindow = Engine.Add<BuyWindow>("BuyWindow", map.transform);
		ShopWindow(storeWindow, storeWindow.buyConfirmation, storeWindow.errorWindow, map.transform, "BuyWindow");
		int[] packs = { 3, 8, 20, 45, 65, 420 };
		for (int i = 0; i < packs.Length; i++)
		{
			BuyButton button = Engine.Create("SoulPack" + (i + 1), map.diamondShopWindow.transform).AddComponent<BuyButton>();
			button.buyWindow = storeWindow;
			button.buySuccessMethodName = "BuySuccessDiamond" + (i + 1);
			button.itemId = "soul_" + packs[i];
			button.titleJp = button.titleEn = "Soul x" + packs[i];
			button.itemSpriteName = "soul";
			button.textJp = "Soulが" + packs[i] + "個手に入ります";
			button.textEn = "You get " + packs[i] + " Soul.";
		}
	}

	/// <summary>
	/// A hidden buy window: its BuyConfirmation button sends BuyStart (once until the next Open), a cancel button
	/// closes it, and its error window sits beside it.
	/// </summary>
	static void ShopWindow(MessageWindow window, BuyConfirmation confirmation, MessageWindow error, Transform parent, string name)
	{
		window.name = name;
		window.transform.parent = parent;
		confirmation.name = "BuyConfirmation";
		confirmation.obj = window.gameObject;
		confirmation.actionName = "BuyStart";
		confirmation.gameObject.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject { sendObject = confirmation.gameObject, methodName = "Buy" });
		MapButton(name + "Cancel", window.transform, window.gameObject, "Close");
		error.name = name + "Error";
		error.transform.parent = parent;
		MapButton(name + "ErrorClose", error.transform, error.gameObject, "Close");
		window.gameObject.SetActive(false);
		error.gameObject.SetActive(false);
	}
}
