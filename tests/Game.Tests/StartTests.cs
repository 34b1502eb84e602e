/*
 * Checks the start-up path against the stub server and the engine harness. The tests cover the
 * first start installing databases and storing server-issued ids, taps from the title through the
 * scenes, and singletons that outlive scene loads. They also cover start-up with no reachable
 * server, JSON request callbacks, save data round-tripping across a quit, lives refilling while
 * away, and the information dialog. Tests that change shared server state or engine hooks restore
 * them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObveZa.MonoBehaviour.WWW.Json;
using Server;
using UnityEngine;
using Xunit;

public class StartTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	[Fact]
	public void FirstStartInstallsTheDatabasesAndStoresTheIdsTheServerGives()
	{
		Boot.Start();

		Assert.True(File.Exists(Path.Combine(Engine.DataPath, "UserDatabase.bytes")));
		// A fresh install has 40 normal stages, a five-unit deck, one login and five lives.
		Assert.Equal(40, SaveData.instance.oRMAccessMst.GetNormalStageCount());
		Assert.Equal(5, SaveData.instance.oRMAccess.GetDeckUnit().Count);
		Assert.Equal(1, Data.loginTotal);
		Assert.Equal(5, Data.chancePoint);
		Player player;
		// The server keys its player records by device id; the ids saved locally must match that
		// record.
		lock (Boot.Server.State.Sync) player = Boot.Server.State.Players[Global.deviceId];
		Assert.Equal("JP", player.Country);
		Assert.Equal(player.UserId, Data.user_id);
		Assert.Equal(player.RegisteredId, Data.resisteredId);
		Assert.Equal(Global.deviceId, Data.deviceId);
		Assert.Equal("http://studio.example/jp/more", TitleManager.moreUrl);
		Assert.True(MainManager.instance.informationDialog.openFlag);
		// Empty means start-up recorded no exception.
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FromTheTitleTapsOpenTheMoreAddressAndReachTheModeSelectTheMapAndTheFormation()
	{
		Boot.Start();

		Boot.Tap("moreButton");
		// The more button opens exactly one URL, the one the title stored.
		Assert.Equal(TitleManager.moreUrl, Application.openedUrls.Single());
		// Each step pairs a button with the scene it must load. One second of engine time plus
		// Settle lets the load and its requests finish before the level name is checked.
		foreach (string[] step in new[] { new[] { "startButton", "ModeSelect" }, new[] { "stageButton", "StageSelect000" }, new[] { "formationButton", "Formation" } })
		{
			Boot.Tap(step[0]);
			Engine.Run(1f);
			Boot.Settle();
			Assert.Equal(step[1], Application.loadedLevelName);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheDatabasesSaveDataAndMainManagerOutliveSceneLoadsAndTheTitleAgain()
	{
		Boot.Start();
		// Kept before the loads so Assert.Same can show the instance is reused rather than
		// replaced.
		MainManager main = MainManager.instance;

		Boot.Load("ModeSelect");
		Assert.True(main != null && SaveData.instance.oRMAccess != null);
		Boot.Load("Title");
		Engine.Frames(2);

		Assert.Same(main, MainManager.instance);
		Assert.Single(Engine.All, o => o.GetComponent<MainManager>() != null);
		Assert.Single(Engine.All, o => o.GetComponent<SaveData>() != null);
		// Returning to the title does not count a new login; the total stays 1.
		Assert.Equal(1, Data.loginTotal);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WithoutTheServerTheGameStartsAndTheFailuresAreReported(bool serverStopped)
	{
		List<string> log = new List<string>();
		Action<string> print = Engine.Log;
		// Log lines are captured by swapping Engine.Log, which is restored in finally so later
		// tests do not write into this list.
		Engine.Log = log.Add;
		try
		{
			Boot.Start();
			Engine.Pause(true);
			// A stub started on port 0 and then stopped gives an address nothing answers. The true
			// case points GAME_SERVER there; the false case clears the variable.
			ServerStub stopped = ServerStub.Start(0);
			stopped.Stop();
			Environment.SetEnvironmentVariable("GAME_SERVER", serverStopped ? stopped.BaseUrl : null);
			Boot.Restart();
		}
		finally
		{
			Engine.Log = print;
		}

		// The restart still counts a second login and keeps five lives. The dialog stays closed
		// and adList stays null because the requests failed.
		Assert.Equal(2, Data.loginTotal);
		Assert.Equal(5, Data.chancePoint);
		Assert.Contains("LoadIncentiveFlagFailure", log);
		Assert.False(MainManager.instance.informationDialog.openFlag);
		Assert.Null(MainManager.instance.adList);
	}

	[Fact]
	public void AFailureIsCalledBackInALaterFrameThenFinally()
	{
		Boot.Start();
		List<string> calls = new List<string>();
		JsonOperation operation = JsonManager.Create(URL.Main + "/no/such/path",
			jo => calls.Add("success"), jo => calls.Add("failure " + jo.error), jo => calls.Add("finally"), "device_id", Global.deviceId);

		operation.Start();
		// Start calls no callback synchronously; they arrive only once Settle runs later frames.
		Assert.Empty(calls);
		Boot.Settle();

		// An unserved path yields the failure callback with "HTTP 404", then finally, and never
		// success.
		Assert.Equal(new[] { "failure HTTP 404", "finally" }, calls);
	}

	[Fact]
	public void SaveDataKeepsEveryStoredFieldAcrossAStart()
	{
		Boot.Start();
		SaveData.Data d = Data;
		// Every stored field gets its own value, so a dropped or swapped field fails the
		// comparison.
		d.userName = "Neko"; d.playTime = 1234.5; d.loginTotal = 7; d.addChanceTimer = 123.5f; d.chancePoint = 3;
		d.continuePoint = 4; d.endressScore = 900; d.continueLoginTotal = 6; d.totalLoginDay = 8; d.muteFlagBGM = true;
		d.notificationFlag = true; d.addChance = 2; d.diamondPoint = 11; d.level = 12; d.playLockStage = 60; d.playLockTimer = -3.7f;
		d.incentiveParam = 5; d.facebookFirstLogin = 1; d.stageClearTotal = 13; d.stageGameOverTotal = 14; d.coin = 15;
		d.recovery = 16; d.resurrection = 17; d.muteFlagSE = false; d.playLockTimerExp = -2.5f; d.playLockTimerCoin = -4.2f;
		d.countEasy = 18; d.countNormal = 19; d.countHard = 20; d.countUnit = 21; d.countExp = 22; d.countCoin = 23; d.tapJoyPoints = 24;
		SaveData.instance.StageSave(0, 1, 3);
		SaveData.instance.StageSave(0, 2, 1);
		// Quit writes the save. The database holds the mute flags inverted: true as 0 and false as
		// 1.
		Engine.Quit();
		Assert.Equal(0, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.tbl_data_int_index.muteFlagBGM).Data);
		Assert.Equal(1, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.tbl_data_int_index.muteFlagSE).Data);
		int userId = d.user_id;
		string deviceId = d.deviceId, registered = d.resisteredId;

		long before = DateTime.Now.Ticks;
		Boot.Restart();

		d = Data;
		// loginTotal returns as 8, the saved 7 plus the login the restart counts.
		Assert.Equal(new object[] { userId, deviceId, registered, "Neko", 1234.5, 8, 3 },
			new object[] { d.user_id, d.deviceId, d.resisteredId, d.userName, d.playTime, d.loginTotal, d.chancePoint });
		// The life timer counts down while running, so it reads at most the saved 123.5 and no
		// more than 5 seconds plus Time.time below it.
		Assert.InRange(d.addChanceTimer, 118.5f - Time.time, 123.5f);
		Assert.InRange(d.logoutTime, before - TimeSpan.TicksPerSecond * 5, before);
		// The timers come back whole, cut toward zero: -3.7 gives -3, -2.5 gives -2 and -4.2 gives
		// -4.
		Assert.Equal(new object[] { 4, 900, 6, 8, true, true, 2, 11, 12, 60, -3f, 5, 1, 13, 14, 15, 16, 17, false, -2f, -4f, 18, 19, 20, 21, 22, 23, 24 },
			new object[] { d.continuePoint, d.endressScore, d.continueLoginTotal, d.totalLoginDay, d.muteFlagBGM, d.notificationFlag,
				d.addChance, d.diamondPoint, d.level, d.playLockStage, d.playLockTimer, d.incentiveParam, d.facebookFirstLogin,
				d.stageClearTotal, d.stageGameOverTotal, d.coin, d.recovery, d.resurrection, d.muteFlagSE, d.playLockTimerExp,
				d.playLockTimerCoin, d.countEasy, d.countNormal, d.countHard, d.countUnit, d.countExp, d.countCoin, d.tapJoyPoints });
		Assert.Equal(new List<int> { 3, 1 }, d.stageStars);
	}

	[Theory]
	[InlineData(0, 750, 4, 250f)]     // three refills, the rest of the next one left
	[InlineData(1, 100000, 6, 300f)]  // full at 5 + addChance
	public void LivesRefillOneForEach300SecondsAway(int addChance, int secondsAway, int lives, float timer)
	{
		Boot.Start();
		Data.chancePoint = 1;
		Data.addChance = addChance;
		Data.addChanceTimer = 100f;

		Engine.Pause(true);
		object[] scheduled = AndroidJavaObject.Calls.Last(c => c.Method == "setNotificationSchedule").Args;
		// Pausing schedules the full-lives notification. Argument 4 is in milliseconds: 100 s to
		// the next life plus 300 s for each further one. With addChance 0 that is 3 × 300000 +
		// 100000 = 1000000.
		Assert.Equal((4L + addChance - 1) * 300 * 1000 + 100 * 1000, scheduled[4]);
		// Backdates logoutTime by secondsAway. For 750 s: 100 s gives life 2 and 600 s gives lives
		// 3 and 4. The remaining 50 s leaves 250 on the timer.
		SaveData.instance.oRMAccess.UpdateDataStr((int)SaveData.tbl_data_str_index.logoutTime,
			(DateTime.Now.Ticks - secondsAway * TimeSpan.TicksPerSecond).ToString());
		Boot.Restart();

		Assert.Equal(lives, Data.chancePoint);
		Assert.InRange(Data.addChanceTimer, timer - 5f - Time.time, timer);
	}

	[Fact]
	public void InformationDialogOkGrantsItsRewardOpensItsUrlAndIsNotShownAgain()
	{
		Boot.Start();

		Engine.Find("informationDialogPositive").SendMessage("OnClick");

		Assert.False(MainManager.instance.informationDialog.openFlag);
		// The dialog's reward is 1 Soul, and incentiveParam becomes 10.
		Assert.Equal(1, Data.diamondPoint);
		Assert.Equal(10, Data.incentiveParam);
		Assert.Equal("http://studio.example/jp/info", Application.openedUrls.Single());
		Engine.Pause(true);
		// After a restart the dialog stays closed, since it was answered.
		Boot.Restart();
		Assert.False(MainManager.instance.informationDialog.openFlag);
	}

	[Fact]
	public void InformationDialogWithAnIntervalOpensOnEveryNthLogin()
	{
		lock (Boot.Server.State.Sync)
		{
			// Every dispType 0 row gets an interval of 2; finally restores the default table for
			// the other tests.
			foreach (Incentive row in Boot.Server.State.Incentives.Where(r => r.dispType == 0)) row.intervalVolume = 2;
		}
		try
		{
			Boot.Start();
			// The first login does not show the dialog; the second login, after the restart, does.
			Assert.False(MainManager.instance.informationDialog.openFlag);
			Engine.Pause(true);
			Boot.Restart();
			Assert.True(MainManager.instance.informationDialog.openFlag);
		}
		finally
		{
			lock (Boot.Server.State.Sync) Boot.Server.State.Incentives = Tables.Incentives();
		}
	}
}
