/*
 * Tests moving a save between devices with a change code. FirstDevice builds a recognisable save
 * and has the settings window issue a code. Another Boot.Start then gives a new Global.deviceId
 * that acts as the second device, where Redeem enters the registered id and that code. The tests
 * check what is restored and what the server recorded, the messages for wrong and expired codes,
 * and that a failed request does not stop a later one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

public class TakeoverTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	/// <summary>
	/// Looked up on each access, so after a new start it finds the current scene's component.
	/// </summary>
	static DeviceChangeCode Change { get { return Engine.Find("DeviceChangeCode").GetComponent<DeviceChangeCode>(); } }

	/// <summary>A first device with three cleared stages, a sixth unit, a levelled unit, an arm and coins; returns its change code.</summary>
	static string FirstDevice()
	{
		Boot.Start();
		Data.stageStars.AddRange(new[] { 3, 2, 1 });
		// Saves stars 3, 2 and 1 for stages 1 to 3.
		for (int i = 0; i < 3; i++) SaveData.instance.StageSave(0, i + 1, Data.stageStars[i]);
		foreach (Tbl_User_Unit unit in SaveData.instance.oRMAccess.GetUnit())
		{
			// Only unit 2 is raised, to level 4; the others are written back unchanged.
			unit.unit_level = unit.unit_id == 2 ? 4 : unit.unit_level;
			SaveData.instance.oRMAccess.UpdateDataUnit(unit);
		}
		SaveData.instance.oRMAccess.InsertUnit(7);
		SaveData.instance.oRMAccess.InsertArms(3);
		Data.coin = 777;
		Boot.Load("StageSelect000");
		Boot.Tap("settingButton");

		// The button gets two clicks, yet the test later expects one loadChangeCode report for
		// this device.
		Engine.Find("DeviceLoadChangeCodeButton").SendMessage("OnClick");
		Engine.Find("DeviceLoadChangeCodeButton").SendMessage("OnClick");
		Boot.Settle();
		return Change.changeCodeLabel.text;
	}

	/// <summary>A second device opens the change window, types the codes and taps the change button twice.</summary>
	static void Redeem(string userCode, string changeCode)
	{
		// The window is opened through settings only when closed, so a second Redeem in the same
		// test reuses it.
		if (!Change.changeWindow.openFlag)
		{
			Boot.Tap("settingButton");
			Boot.Tap("OpenChangeWindowButton");
		}
		Change.uiInputInvitationCode.text = userCode;
		Change.uiInputChangeCode.text = changeCode;
		Engine.Find("DeviceChangeButton").SendMessage("OnClick");
		Engine.Find("DeviceChangeButton").SendMessage("OnClick");
		Boot.Settle();
	}

	[Fact]
	public void ACodeIssuedOnOneDeviceBringsItsSaveToAnother()
	{
		string code = FirstDevice();
		string first = Global.deviceId, userCode = Data.resisteredId;
		Assert.True(Change.codeWindow.openFlag);
		Assert.Equal(userCode, Change.invitationCodeLabel.text);
		lock (Boot.Server.State.Sync)
		{
			Assert.Single(Boot.Server.State.HistoryOf(first, "loadChangeCode"));
			// Items is underscore-separated, and its field 12 holds the coins, 777.
			Assert.Equal(777, int.Parse(Boot.Server.State.Players[first].Items.Split('_')[12]));
			// The label shows the server's expiry in ServerState.DateFormat.
			Assert.Equal(Boot.Server.State.ChangeCodes[code].Expires.ToString(ServerState.DateFormat), Change.expirationDateLabel.text);
		}

		Boot.Start();
		Boot.Load("StageSelect000");
		string second = Global.deviceId;
		Redeem(userCode, code);
		Engine.Run(1f);
		Boot.Settle();

		// A successful change returns the game to the title.
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Equal(second, Data.deviceId);
		Assert.Equal(userCode, Data.resisteredId);
		Assert.Equal(new List<int> { 3, 2, 1 }, Data.stageStars);
		Assert.Equal(777, Data.coin);
		List<Tbl_User_Unit> units = SaveData.instance.oRMAccess.GetUnit();
		// The five starting units plus unit 7 arrive, and unit 2 keeps level 4.
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 7 }, units.Select(u => u.unit_id).OrderBy(u => u).ToArray());
		Assert.Equal(4, units.Single(u => u.unit_id == 2).unit_level);
		Assert.Equal(new[] { 3 }, SaveData.instance.oRMAccess.GetArms().Select(a => a.arms_id).ToArray());
		lock (Boot.Server.State.Sync) Assert.Single(Boot.Server.State.HistoryOf(second, "executeDeviceChange"));
	}

	[Fact]
	public void AWrongCodeAndAnExpiredCodeShowTheirMessages()
	{
		string code = FirstDevice();
		string userCode = Data.resisteredId;
		Boot.Start();
		Boot.Load("StageSelect000");

		// Nine zeros is a code the server never issued.
		Redeem(userCode, "000000000");
		Assert.True(Change.errorWindow.openFlag);
		Assert.Equal("無効なコードです。", Change.errorLabel.text);

		Func<DateTime> clock = ServerStub.Clock;
		// Moves the server clock eight days ahead so the real code has expired; finally puts it
		// back.
		ServerStub.Clock = () => clock().AddDays(8);
		try
		{
			Redeem(userCode, code);
		}
		finally
		{
			ServerStub.Clock = clock;
		}
		Assert.Equal("期限の過ぎたコードです。", Change.errorLabel.text);
		// The second device stays on the map, with no name and no stars, so nothing from the first
		// device was applied.
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.Equal(string.Empty, Data.userName);
		Assert.Empty(SaveData.instance.data.stageStars);
	}

	[Fact]
	public void AfterASaveThatFailsOnceTheNextTapStillGetsACode()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		Boot.Tap("settingButton");
		ServerStub stopped = ServerStub.Start(0);
		stopped.Stop();
		// A stopped stub's address makes the save request fail.
		Environment.SetEnvironmentVariable("GAME_SERVER", stopped.BaseUrl);
		Boot.Tap("DeviceLoadChangeCodeButton");
		Boot.Settle();
		Assert.False(Change.codeWindow.openFlag);

		// Points back at the live stub. The next tap opens the code window, and only that request
		// appears in the history.
		Environment.SetEnvironmentVariable("GAME_SERVER", Boot.Server.BaseUrl);
		Boot.Tap("DeviceLoadChangeCodeButton");
		Boot.Settle();
		Assert.True(Change.codeWindow.openFlag);
		lock (Boot.Server.State.Sync) Assert.Single(Boot.Server.State.HistoryOf(Global.deviceId, "loadChangeCode"));
	}
}
