/*
 * Drives the map's shop end to end. Each test starts a fresh game, loads the stage-select map with
 * a set Soul balance, and taps through a shop window and its buy confirmation. It then checks the
 * in-memory save data, the values written to the user database and the reports the stub server
 * recorded for this device. The pack tests decide through Billing.Store.PayNext whether the store
 * pays before anything is bought.
 */
using System.Collections.Generic;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>The map's shops: Soul items through the BuyDiamondWindow, Soul packs through the BuyWindow and the store.</summary>
public class ShopTests
{
	/// <summary>
	/// Evaluated on each access, so it always reads the data of the SaveData instance the latest
	/// Boot.Start made.
	/// </summary>
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	/// <summary>The map on a fresh start with this many Soul points.</summary>
	static void Map(int soul)
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		// Soul is set last, after the fresh start and the scene load, so each test begins from
		// exactly this balance.
		Data.diamondPoint = soul;
	}

	/// <summary>Taps these buttons, then the open buy window's buy button, and waits for the reports.</summary>
	static void Buy(params string[] buttons)
	{
		// Appending "BuyConfirmation" ends every purchase on the confirm button. Each name
		// resolves to the first active object of that name, so First throws if none is active.
		// Buy("shopButton", "SoulLifeUp") makes three taps.
		foreach (string name in buttons.Append("BuyConfirmation"))
		{
			Engine.All.First(o => o.name == name && o.activeInHierarchy).SendMessage("OnClick");
			// One second of engine time after each tap lets the window it opens become active
			// before the next name is looked up.
			Engine.Run(1f);
		}
		Boot.Settle();
	}

	static int Saved(SaveData.tbl_data_int_index index)
	{
		// Reads the value stored in the database rather than the in-memory field, so a test can
		// check that a purchase was saved as well as credited.
		return SaveData.instance.oRMAccess.GetDataInt((int)index).Data;
	}

	static List<Form> Reports(string name)
	{
		// Reads under State.Sync, as every test here does around server state. It returns the
		// recorded forms in HistoryOf order, or an empty list if the device sent no such report.
		lock (Boot.Server.State.Sync) return Boot.Server.State.HistoryOf(Global.deviceId, name).Select(r => r.Form).ToList();
	}

	static string ErrorText(string window)
	{
		MessageWindow error = Engine.Find(window).GetComponent<MessageWindow>();
		// Returns null while the window is closed, so a message assert cannot pass on stale label
		// text.
		return error.openFlag ? error.label.text : null;
	}

	[Fact]
	public void FiveLivesForThreeSoulAreCreditedSavedAndReported()
	{
		Map(10);
		int lives = Data.chancePoint;

		Buy("shopButton", "SoulLifeUp");

		// 10 Soul minus the 3 this item costs leaves 7, and the lives rise by 5.
		Assert.Equal(7, Data.diamondPoint);
		Assert.Equal(lives + 5, Data.chancePoint);
		Assert.Equal(7, Saved(SaveData.tbl_data_int_index.diamondPoint));
		Assert.Equal(lives + 5, Saved(SaveData.tbl_data_int_index.chancePoint));
		Form report = Reports("insertUserItems").Single();
		Assert.Equal("5", report["item_category"]);
		Assert.Equal((lives + 5).ToString(), report["item_after"]);
		// coin_before and coin_after carry the Soul balance around the purchase, 10 and 7.
		Assert.Equal("10", report["coin_before"]);
		Assert.Equal("7", report["coin_after"]);
	}

	[Fact]
	public void TheStageUnlockMovesTheLockFrom35To60AndReportsThatStep()
	{
		Map(5);

		Buy("shopButton", "SoulStageUnlock");

		// Five Soul buys the unlock and leaves nothing.
		Assert.Equal(0, Data.diamondPoint);
		Assert.Equal(60, Saved(SaveData.tbl_data_int_index.playLockStage));
		Form report = Reports("insertUserItems").Single();
		Assert.Equal("35", report["item_before"]);
		Assert.Equal("60", report["item_after"]);
		// The latest insertUserAction report carries the lock stage from before the purchase, 35.
		Assert.Equal("35", Reports("insertUserAction").Last()["action_state01"]);
	}

	[Fact]
	public void WithTooFewSoulNothingIsTakenAndTheWindowSaysSo()
	{
		Map(7);
		int limit = Data.addChance;

		Buy("shopButton", "SoulLifeLimitPlus");

		Assert.Equal(7, Data.diamondPoint);
		// Seven Soul is too few here: the balance and limit stay unchanged and no item report is
		// sent.
		Assert.Equal(limit, Data.addChance);
		Assert.Equal("Soulが足りません", ErrorText("BuyDiamondWindowError"));
		Assert.Empty(Reports("insertUserItems"));
	}

	[Fact]
	public void ASoulPackTheStorePaysForIsCreditedAndReported()
	{
		Map(1);
		// Makes the store pay the next purchase, so the pack is credited: 1 Soul plus 8 gives 9.
		Billing.Store.PayNext();

		Buy("diamondShopButton", "SoulPack2");

		Assert.Equal(9, Data.diamondPoint);
		Assert.Equal(9, Saved(SaveData.tbl_data_int_index.diamondPoint));
		Form report = Reports("insertUserPurchase").Single();
		Assert.Equal("22", report["item_category"]);
		Assert.Equal("soul_8", report["pruduct_id"]);
		Assert.Equal("450", report["cash_value"]);
		Assert.NotEqual("", report["order_number"]);
	}

	[Fact]
	public void AnUnpaidStorePurchaseCreditsNothingAndSaysSo()
	{
		Map(1);

		Buy("diamondShopButton", "SoulPack1");
		// nor can the host's send credit the pack past the store
		Host.Execute("send SoulPack1 BuySuccessDiamond1");

		// Without PayNext the store does not pay, so the balance stays at its starting 1.
		Assert.Equal(1, Data.diamondPoint);
		Assert.Equal("購入できませんでした", ErrorText("BuyWindowError"));
		Assert.Empty(Reports("insertUserPurchase"));
	}
}
