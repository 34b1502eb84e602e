/*
 * Drives the ModeSelect, StageSelect000 and Formation scenes on a fresh save and checks what they
 * show and what they save. Stars records clears both in Data.stageStars and through StageSave, so
 * scenes loaded afterwards start from them. Tests that change the server's tables or the
 * environment do so before Boot.Start and put them back in finally. Tap and Escape each wait a
 * second after their input, so windows and motions have settled before the asserts. SavedInt reads
 * a value back from the data table, which separates what was saved from what is only in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>Mode select, the stage map with its ready window and play lock, and the formation screen.</summary>
public class MapTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	static StageSelectManager Map { get { return UnityEngine.Object.FindObjectOfType<StageSelectManager>(); } }

	static StageIcon Icon(int stage)
	{
		// Stage icons are named by their three-digit number, so stage 1 is "001".
		return Engine.Find(stage.ToString("000")).GetComponent<StageIcon>();
	}

	/// <summary>Saves these stars for stages 1, 2, ... of the Normal mode, as a clear does.</summary>
	static void Stars(params int[] stars)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			// Both stores are written. The map reads Data.stageStars, while StageSave writes the
			// saved row.
			Data.stageStars.Add(stars[i]);
			SaveData.instance.StageSave(0, i + 1, stars[i]);
		}
	}

	/// <summary>A tap on the active object of that name, then a second of frames.</summary>
	static void Tap(string name)
	{
		Boot.Tap(name);
		Engine.Run(1f);
	}

	static void Escape()
	{
		Input.SetKeyDown(KeyCode.Escape);
		Engine.Run(1f);
	}

	static int SavedInt(SaveData.tbl_data_int_index index)
	{
		return SaveData.instance.oRMAccess.GetDataInt((int)index).Data;
	}

	[Fact]
	public void ModeSelectStepsThroughItsScreensWithHardOpenOnlyPastTheClearedStages()
	{
		Boot.Start();
		// 25 clears are enough to open Hard on the small board.
		Stars(Enumerable.Repeat(1, 25).ToArray());
		Boot.Load("ModeSelect");
		ModeSelectManager mode = UnityEngine.Object.FindObjectOfType<ModeSelectManager>();

		Tap("classicButton");
		Tap("smallButton");
		Assert.True(mode.difficult.activeSelf);
		Assert.True(mode.hardButton.enabled);
		Assert.False(mode.hardButtonLock.activeSelf);

		// Back from the difficulty screen returns to the board choice, where the big board keeps
		// Hard locked at 25 clears.
		Escape();
		Assert.True(mode.scale.activeSelf);
		Tap("bigButton");
		Assert.False(mode.hardButton.enabled);
		Assert.True(mode.hardButtonLock.activeSelf);
		Assert.True(mode.lock_text_2.activeSelf);

		Escape();
		Escape();
		Assert.True(mode.mode.activeSelf);
		// Back from mode select loads Title.
		Escape();
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.Empty(Engine.Exceptions);
	}

	[Theory]
	[InlineData(24, "smallButton", false)]
	[InlineData(75, "bigButton", true)]
	public void HardOpensAt25ClearedStagesOnTheSmallBoardAnd75OnTheBig(int cleared, string board, bool open)
	{
		Boot.Start();
		Stars(Enumerable.Repeat(1, cleared).ToArray());
		Boot.Load("ModeSelect");

		Tap("classicButton");
		Tap(board);

		Assert.Equal(open, UnityEngine.Object.FindObjectOfType<ModeSelectManager>().hardButton.enabled);
	}

	[Fact]
	public void TheMapOpensStageOneOnANewSaveThenEachStageAfterAClearInItsMode()
	{
		Boot.Start();
		Boot.Load("StageSelect000");

		// The first world's map has 40 stage icons. On a new save only stage 1 opens, and bonus
		// stage 1000 is hidden.
		Assert.Equal(40, Map.stageIconsAll.Count);
		Assert.Equal("bg_world_1", Map.background.spriteName);
		Assert.True(Icon(1).GetComponent<TouchMessage>().onClickFlag);
		Assert.Equal("frame_6_1", Icon(1).sprite.spriteName);
		Assert.False(Icon(2).GetComponent<TouchMessage>().onClickFlag);
		Assert.Equal("frame_6_lock", Icon(2).sprite.spriteName);
		Assert.False(Engine.Find("1000").activeSelf);

		// Stars 3, 1 and 2 for stages 1 to 3. Switching to the next world and back redraws the
		// icons with them.
		Stars(3, 1, 2);
		Tap("nextWorldButton");
		Tap("prevWorldButton");
		Assert.Equal("star_3", Icon(1).starSprite.spriteName);
		Assert.Equal("star_2", Icon(3).starSprite.spriteName);
		// Stage 4 opens after the third clear but shows no star yet; stage 5 stays locked.
		Assert.True(Icon(4).unlockFlag);
		Assert.False(Icon(4).starSprite.gameObject.activeSelf);
		Assert.False(Icon(5).unlockFlag);
		Assert.True(Engine.Find("1000").activeSelf);

		// The extra logo switches to Difficult mode, where none of those clears count: stage 1 has
		// no star and stage 2 stays locked.
		Tap("extraLogo");
		Assert.Equal(WorldManager.Mode.Difficult, WorldManager.worldMode);
		Assert.Equal("frame_6_6", Icon(1).sprite.spriteName);
		Assert.False(Icon(1).starSprite.gameObject.activeSelf);
		Assert.False(Icon(2).unlockFlag);
		Assert.False(Map.extraLogo.GetComponent<BoxCollider>().enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBonusIconsShowOnlyInTheirRangesOfClearedStages()
	{
		Boot.Start();
		Stars(Enumerable.Repeat(1, 20).ToArray());
		Boot.Load("StageSelect000");

		// Bonus stages 1000 to 1006. With 20 clears, 1000 and 1002 to 1004 are shown.
		bool[] shown = Enumerable.Range(1000, 7).Select(stage => Engine.Find(stage.ToString()).activeSelf).ToArray();
		Assert.Equal(new[] { true, false, true, true, true, false, false }, shown);
	}

	[Fact]
	public void APlayedBonusStageHasNoNewMark()
	{
		Boot.Start();
		Stars(Enumerable.Repeat(1, 11).ToArray());
		// The PlayerPrefs key marks bonus stage 1001 as played, so only 1002 keeps its new mark.
		PlayerPrefs.SetInt("Stage_1001Clear", 1);
		Boot.Load("StageSelect000");

		Assert.False(Engine.Find("1001").GetComponent<BonusStageIcon>().newsprite.gameObject.activeSelf);
		Assert.True(Engine.Find("1002").GetComponent<BonusStageIcon>().newsprite.gameObject.activeSelf);
	}

	[Fact]
	public void TheMapShowsTheLivesAndTheTimeToTheNextWhichComesEveryFiveMinutesUnderTheCap()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		Data.chancePoint = 2;
		// 61.5 seconds left: a second later the label shows 01:00. After 61 more seconds a third
		// life has come and the timer shows 04:59, having restarted from five minutes.
		Data.addChanceTimer = 61.5f;

		Engine.Run(1f);
		Assert.Equal("2", Map.restLifeText.text);
		Assert.Equal("01:00", Map.timerLabel.text);
		Engine.Run(61f);
		Assert.Equal("3", Map.restLifeText.text);
		Assert.Equal("04:59", Map.timerLabel.text);
		// At the cap of 5 plus addChance, the timer label goes empty.
		Data.chancePoint = 5 + Data.addChance;
		Engine.Frame();
		Assert.Equal(string.Empty, Map.timerLabel.text);
	}

	[Fact]
	public void OnResumeTheEarnedTapjoyPointsBecomeSoulOnceWithTheirMessage()
	{
		// Set before Boot.Start so the game sees 3 earned points, and cleared in finally.
		Environment.SetEnvironmentVariable("GAME_TAPJOY_POINTS", "3");
		try
		{
			Boot.Start();
			Boot.Load("StageSelect000");
			int soul = Data.diamondPoint;

			// A pause and resume turns the points into Soul, saves them and opens the message.
			Engine.Pause(true);
			Engine.Pause(false);
			Assert.True(MainManager.instance.tapJoyMessageWindow.openFlag);
			Assert.Equal("x3", MainManager.instance.tapJoyMessageWindow.label.text);
			Assert.Equal(soul + 3, SavedInt(SaveData.tbl_data_int_index.diamondPoint));
			Assert.Equal(3, SavedInt(SaveData.tbl_data_int_index.tapJoyPoints));
			Tap("tapJoyMessageButton");
			Assert.False(MainManager.instance.tapJoyMessageObject.activeSelf);

			// A second resume opens no message and adds no Soul.
			Engine.Pause(true);
			Engine.Pause(false);
			Assert.False(MainManager.instance.tapJoyMessageObject.activeSelf);
			Assert.Equal(soul + 3, Data.diamondPoint);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_TAPJOY_POINTS", null);
		}
	}

	[Fact]
	public void TheReadyWindowShowsTheStageItsEnemiesTheCappedItemsAndTheDifficultiesItsStarsOpen()
	{
		Boot.Start();
		Data.recovery = 7;
		Data.resurrection = 3;
		// Stage 1 has one star and stage 2 has two. Stage 3 is open but not cleared.
		Stars(1, 2);
		Boot.Load("StageSelect000");

		Tap("001");
		Assert.True(Map.readyWindow.openFlag);
		Assert.Equal("STAGE 1", Map.stageNumLabel.text);
		// Waves 11, 12 and 13 have 4, 5 and 6 enemies, and the boss comes last.
		Assert.Equal("16", Map.enemyNumLabel.text);
		// 7 recoveries show as x5 and 3 resurrections as x1.
		Assert.Equal("x5", Map.recovaryNumLabel.text);
		Assert.Equal("x1", Map.revivalNumLabel.text);
		Assert.True(Map.playNormal.colider.enabled);
		Assert.False(Map.playHard.colider.enabled);
		Assert.True(Map.playHard.fillter.gameObject.activeSelf);

		Tap("002");
		Assert.True(Map.playHard.colider.enabled);
		Assert.Equal("rank_2_off", Map.playNormal.icon.spriteName);

		Tap("003");
		Assert.Equal("STAGE 3", Map.stageNumLabel.text);
		Assert.False(Map.playNormal.colider.enabled);
		Assert.False(Map.playHard.colider.enabled);
	}

	[Fact]
	public void TheEnemyCountStopsAtTheFirstEmptyWave()
	{
		Boot.Start();
		// Stage 1's second wave is emptied in the master data before the map loads.
		SaveData.instance.oRMAccessMst.dbManager.Execute("UPDATE mst_stage SET wave2 = ? WHERE stage = ?", 0, 1);
		Boot.Load("StageSelect000");

		Tap("001");

		// Wave 1 (4 enemies) and the boss; wave 3 comes after the empty wave 2.
		Assert.Equal("5", Map.enemyNumLabel.text);
	}

	[Fact]
	public void TheExpSpecialKeepsPlayOffWhileItsCooldownRunsAndTheJobSpecialIsCompletedOnceItsUnitIsOwned()
	{
		Boot.Start();
		Stars(Enumerable.Repeat(1, 11).ToArray());
		Boot.Load("StageSelect000");

		// 3725.5 seconds, less the second Tap runs, leaves 3724.5, shown as 01:02:04 (1 h, 2 min,
		// 4 s).
		Data.playLockTimerExp = 3725.5f;
		Tap("1002");
		Assert.Equal("Get a Exp", Map.stageDataLabel.text);
		Assert.Equal("01:02:04", Map.openTime.text);
		Assert.False(Map.playButton.GetComponent<BoxCollider>().enabled);
		Assert.False(Map.playButtonLogo.activeSelf);

		// 0.5 seconds runs out within the next second.
		Data.playLockTimerExp = 0.5f;
		Engine.Run(1f);
		Tap("1002");
		Assert.True(Map.playButton.GetComponent<BoxCollider>().enabled);
		Assert.Equal(string.Empty, Map.openTime.text);

		Tap("1000");
		Assert.Equal("Get a New Job", Map.stageDataLabel.text);
		// Once unit 6 is owned, the job special reads Completed.
		SaveData.instance.oRMAccess.InsertUnit(6);
		Tap("1000");
		Assert.Equal("Completed", Map.stageDataLabel.text);
	}

	[Fact]
	public void PlayingSpendsOneSavedLifeSetsTheDifficultyAndLoadsTheStage()
	{
		Boot.Start();
		Stars(1);
		Boot.Load("StageSelect000");
		int lives = Data.chancePoint;

		// Stage 1 with one star opens Normal. Playing it spends one life, both in memory and in
		// the saved row.
		Tap("001");
		Tap("playNormal");

		Assert.Equal("Stage", Application.loadedLevelName);
		Assert.Equal(GameSystem.Difficult.Normal, GameSystem.difficult);
		Assert.Equal(lives - 1, Data.chancePoint);
		Assert.Equal(lives - 1, SavedInt(SaveData.tbl_data_int_index.chancePoint));
	}

	[Fact]
	public void WithNoLivesLeftPlayOpensTheLifeBuyWindowInstead()
	{
		Boot.Start();
		Boot.Load("StageSelect000");

		Tap("001");
		// The lives are set to 0 after the ready window has opened.
		Data.chancePoint = 0;
		Tap("playEasy");

		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.True(Map.lifePointBuyButton.buyDiamondWindow.openFlag);
		Assert.Equal(0, Data.chancePoint);
	}

	[Fact]
	public void AtTheLockStageTheNextStageWaitsForTheTimerAcrossRestartsThenOpensAndTellsTheServer()
	{
		Boot.Start();
		// 35 clears at 2 stars average 2, below the 2.7 needed at 35 clears, so stage 36 waits on
		// the timer.
		Stars(Enumerable.Repeat(2, 35).ToArray());
		Boot.Load("StageSelect000");

		Assert.True(SaveData.instance.playLockFlag);
		Assert.False(Icon(36).GetComponent<TouchMessage>().onClickFlag);
		Assert.True(Icon(36).lockTimeLabel.gameObject.activeSelf);
		// The timer started within the last minute of playLockTime.
		Assert.InRange(Data.playLockTimer, SaveData.playLockTime - 60f, SaveData.playLockTime);

		Engine.Pause(true);
		// After a pause and a restart on the same data, the timer still reads within that minute.
		Boot.Restart();
		Assert.InRange(Data.playLockTimer, SaveData.playLockTime - 60f, SaveData.playLockTime);
		Boot.Load("StageSelect000");
		Assert.False(Icon(36).GetComponent<TouchMessage>().onClickFlag);
		// 3725.5 seconds, less one second of frames, shows as 01:02:04.
		Data.playLockTimer = 3725.5f;
		Engine.Run(1f);
		Assert.Equal("01:02:04", Icon(36).lockTimeLabel.text);

		// 0.5 seconds runs out. Settle waits for the action request that reports the unlock.
		Data.playLockTimer = 0.5f;
		Engine.Run(1f);
		Boot.Settle();

		Assert.True(Icon(36).GetComponent<TouchMessage>().onClickFlag);
		Assert.False(Icon(36).lockTimeLabel.gameObject.activeSelf);
		Assert.Equal(SaveData.playLockStageSecond, SavedInt(SaveData.tbl_data_int_index.playLockStage));
		// After the timer opens the stage, the lock stage moves to playLockStageSecond and the
		// saved timer is -1.
		Assert.Equal(-1, SavedInt(SaveData.tbl_data_int_index.playLockTimer));
		Form action;
		lock (Boot.Server.State.Sync) action = Boot.Server.State.HistoryOf(Global.deviceId, "insertUserAction").Last().Form;
		Assert.Equal(new[] { "9", "35", "1" }, new[] { action.S("action_category"), action.S("action_state01"), action.S("action_state02") });
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnAverageOfStarsAtTheThresholdOpensTheLockedStageAtOnce()
	{
		Boot.Start();
		// 35 clears at 3 stars average 3, above 2.7, so stage 36 opens at once with no timer.
		Stars(Enumerable.Repeat(3, 35).ToArray());
		Boot.Load("StageSelect000");

		Assert.True(Icon(36).GetComponent<TouchMessage>().onClickFlag);
		Assert.False(SaveData.instance.playLockFlag);
		Assert.Equal(SaveData.InitLockTime, Data.playLockTimer);
		Assert.Equal(SaveData.playLockStageSecond, Data.playLockStage);
		Form action;
		lock (Boot.Server.State.Sync) action = Boot.Server.State.HistoryOf(Global.deviceId, "insertUserAction").Last().Form;
		// Opened by stars, the action sends "2" where the timer's unlock sends "1".
		Assert.Equal("2", action.S("action_state02"));
	}

	/// <summary>
	/// At 35 clears the lock is 12 hours (43200 s) and needs 2.7 stars. At 89 clears it is two days
	/// (172800 s) and needs 2.85.
	/// </summary>
	[Theory]
	[InlineData(35, 43200f, 2.7f)]
	[InlineData(89, 172800f, 2.85f)]
	public void TheLockWaitsTwelveHoursBeforeStageNinetyAndTwoDaysFromIt(int cleared, float time, float stars)
	{
		Boot.Start();
		Stars(Enumerable.Repeat(1, cleared).ToArray());

		Assert.Equal(time, SaveData.instance.GetPlayLockTime());
		Assert.Equal(stars, SaveData.instance.GetPlayLockStageUnlockStar(), 4);
	}

	[Fact]
	public void TheFormationTakesUnitsOutAndPutsThemInTheFirstFreeSlotAndEntersOnlyWithFive()
	{
		Boot.Start();
		// A sixth unit, owned but outside the five-unit deck.
		SaveData.instance.oRMAccess.InsertUnit(6);
		Boot.Load("Formation");
		FormationManagera formation = FormationManagera.instance;
		CharaIcon third = formation.charaIconsAll[2];
		CharaIcon sixth = formation.charaIconsAll[5];

		Assert.Equal("icon_3", formation.DeckChara3.spriteName);
		Assert.Equal("rank_1", formation.DeckChara3Rank.spriteName);
		// With all five slots full, tapping the sixth unit leaves it out of the deck.
		sixth.SendMessage("OnClick");
		Assert.Equal(0, SaveData.instance.oRMAccess.GetUnit(sixth.unitData.id).isdeck);

		// Taking the third unit out empties slot 3, drawn in black.
		third.SendMessage("OnClick");
		Assert.Equal(Color.black, formation.DeckChara3.color);
		Assert.Equal(0, SaveData.instance.oRMAccess.GetUnit(third.unitData.id).isdeck);
		// With four units, Enter shows a message and the scene stays.
		Tap("enterButton");
		Assert.True(formation.messageWindow.openFlag);
		Assert.Equal("Formation", Application.loadedLevelName);

		// The sixth unit goes into the first free slot, 3, which turns white again and is saved as
		// isdeck 3.
		sixth.SendMessage("OnClick");
		Assert.Equal(Color.white, formation.DeckChara3.color);
		Assert.Equal("icon_6", formation.DeckChara3.spriteName);
		Assert.Equal(3, SaveData.instance.oRMAccess.GetUnit(sixth.unitData.id).isdeck);
		Tap("enterButton");
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.Equal("icon_6", Map.DeckChara3.spriteName);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AfterAFirstClearInTheSecondWorldItsNextStageOpensWithItsMotion()
	{
		Boot.Start();
		// 110 map stages: the second world holds 101 to 110.
		const string columns = "wave1, wave2, wave3, wave4, wave5, getmony_easy, getexp_easy, getmony_normal, getexp_normal, getmony_hard, getexp_hard, "
			+ "wave2_time, wave3_time, wave4_time, wave5_time, gameover_count, boss_id, name";
		// Stages up to 40 are copied as 41 to 80, then stages up to 30 as 81 to 110. With 104
		// clears, the map opens in the second world.
		SaveData.instance.oRMAccessMst.dbManager.Execute("INSERT INTO mst_stage SELECT stage + ?, " + columns + " FROM mst_stage WHERE stage <= ?", 40, 40);
		SaveData.instance.oRMAccessMst.dbManager.Execute("INSERT INTO mst_stage SELECT stage + ?, " + columns + " FROM mst_stage WHERE stage <= ?", 80, 30);
		Stars(Enumerable.Repeat(3, 104).ToArray());
		Boot.Load("StageSelect000");
		Assert.Equal("bg_world_2", Map.background.spriteName);

		// as the result's button does after the first clear of stage 104
		WorldManager.SetStageNumber(105);
		StageSelectManager.SetNextStageMotion();
		Boot.Load("StageSelect000");
		Engine.Run(2f);
		Assert.True(Map.readyWindow.openFlag);
		Assert.Equal("STAGE 105", Map.stageNumLabel.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void APlayButtonOffForACooldownComesOnForTheNewJobSpecial()
	{
		Boot.Start();
		Stars(Enumerable.Repeat(1, 11).ToArray());
		Boot.Load("StageSelect000");

		// While the exp cooldown runs, stage 1002's play button is off. Selecting 1000 turns it
		// back on.
		Data.playLockTimerExp = 100f;
		Tap("1002");
		Assert.False(Map.playButton.GetComponent<BoxCollider>().enabled);
		Tap("1000");
		Assert.True(Map.playButton.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void AnInformationDialogWithOneButtonLeavesBothToTheNextDialog()
	{
		// The dispType 0 rows lose their negative text, and a dispType 2 row is added, all before
		// Boot.Start.
		lock (Boot.Server.State.Sync)
		{
			foreach (Incentive row in Boot.Server.State.Incentives.Where(r => r.dispType == 0)) row.textNg = "";
			Boot.Server.State.Incentives.Add(new Incentive { id = 3, dispType = 2, intervalType = -1, title = "Rate", message = "Rate the game?",
				textOk = "Rate", textNg = "Later", url = "market://details?id=example.game" });
		}
		try
		{
			Boot.Start();
			Assert.True(MainManager.instance.informationDialog.openFlag);
			// With an empty negative text, only the positive button is shown.
			Assert.False(MainManager.instance.informationDialogNegativeObject.activeSelf);
			Tap("informationDialogPositive");

			BattleTests.Stage(1, GameSystem.Difficult.Easy);
			// A clear brings up the dispType 2 dialog, this time with both buttons.
			GameSystem.instance.GameClearAnimation();
			Boot.Settle();
			Assert.Equal("Rate the game?", MainManager.instance.informationDialog.label.text);
			Assert.True(MainManager.instance.informationDialogPositiveObject.activeSelf && MainManager.instance.informationDialogNegativeObject.activeSelf);
		}
		finally
		{
			// A fresh Tables.Incentives() replaces the changed list.
			lock (Boot.Server.State.Sync) Boot.Server.State.Incentives = Tables.Incentives();
		}
	}
}
