using UnityEngine;

/// <summary>
/// The battle's shop: the continue window's ticket button (BuyDiamondButton) sells through a BuyDiamondWindow
/// that stays up when the continue window closes.
/// </summary>
public static partial class Scenes
{
	static partial void StageShop(GameSystem game)
	{
		BuyDiamondWindow window = game.continueBuyButton.buyDiamondWindow;
		ShopWindow(window, window.buyConfirmation, window.errorWindow, game.transform.parent, "BuyDiamondWindow");
	}
}
