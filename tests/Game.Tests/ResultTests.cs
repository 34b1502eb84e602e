/*
 * Plays a stage to its clear and checks the result window and what it saves. Deck() writes levels
 * and exp into the saved deck before the stage, so level-ups can be worked out from the exp table.
 * Each test starts a stage through BattleTests.Stage, forces the clear with GameClearAnimation,
 * then advances time with taps and Engine.Run to step through the window's coin, exp and star
 * animations.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }
	static ResultWindow Result { get { return GameSystem.instance.resultWindow; } }

	/// <summary>
	/// Values come in (level, exp) pairs in deck order, so the array needs two entries per deck
	/// unit; each unit is written back to storage as soon as it is changed.
	/// </summary>
	static void Deck(params int[] levelAndExp)
	{
		var deck = SaveData.instance.oRMAccess.GetDeckUnit();
		for (int i = 0; i < deck.Count; i++)
		{
			deck[i].unit_level = levelAndExp[i * 2];
			deck[i].exp = levelAndExp[i * 2 + 1];
			SaveData.instance.oRMAccess.UpdateDataUnit(deck[i]);
		}
	}

	[Fact]
	public void ExpRaisesTheFiveUnitsByTheTableAndIsSavedWithTheCoins()
	{
		Boot.Start();
		// Table of every unit: 100 to level 2, 240 to level 3, ... 2340 to level 10, the top.
		Deck(1, 90, 9, 2300, 10, 0, 1, 0, 1, 0);
		int coin = Data.coin;
		BattleTests.Stage(1, GameSystem.Difficult.Hard);
		GameSystem.instance.GameClearAnimation();
		// Stage 1 on Hard gives 60 exp to every unit.
		Assert.Equal(60f, Result.getExp);

		Boot.Tap("ResultWindow");
		Engine.Run(0.5f);
		// The second tap ends the coin count-up: nothing is left to add, and the full 200 is
		// already shown in the total.
		Boot.Tap("ResultWindow");
		Assert.Equal("0", Result.getCoinLabel.text);
		Assert.Equal((coin + 200).ToString(), Result.currentCoinLabel.text);
		Engine.Run(1.5f);

		var deck = SaveData.instance.oRMAccess.GetDeckUnit();
		// Unit 1 goes 90+60=150, past 100, to level 2 with 50 left. Unit 2 goes 2300+60=2360, past
		// 2340, to level 10 with 20 left. Unit 3 stays at level 10 but still keeps the 60 exp.
		// Units 4 and 5 stay at level 1 with 60.
		Assert.Equal(new[] { 2, 10, 10, 1, 1 }, deck.Select(u => u.unit_level));
		Assert.Equal(new[] { 50, 20, 60, 60, 60 }, deck.Select(u => u.exp));
		Assert.Equal("Lv.2", Result.player1Level.text);
		Assert.True(Result.player1LevelUp.sprite.gameObject.activeSelf);
		Assert.False(Result.player4LevelUp.sprite.gameObject.activeSelf);
		Assert.Equal(new[] { false, true, true }, new[] { Result.player1Max, Result.player2Max, Result.player3Max }.Select(m => m.gameObject.activeSelf));
		Assert.Equal(coin + 200, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.tbl_data_int_index.coin).Data);

		// The first three stars gave a Soul point: its window comes before the retry button.
		Assert.True(Result.getDiamondWindow.openFlag);
		Assert.False(Result.retryButton.gameObject.activeSelf);
		Boot.Tap("closeButton");
		Assert.True(Result.retryButton.gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheEarnedStarsComeOneASecondAndThoseAboveTheBestFlyIn()
	{
		Boot.Start();
		// The best for stage 1 is one star, so of the three stars earned on this clear, the second
		// and third are above the best.
		Data.stageStars.Add(1);
		BattleTests.Stage(1, GameSystem.Difficult.Hard);
		GameSystem.instance.GameClearAnimation();
		Assert.Equal(3, WorldManager.GetStageStars()[0]);

		// Stars appear one a second: after 1.1 s only the first is shown, and after 3.4 s all
		// three are.
		Engine.Run(1.1f);
		Assert.Equal(new[] { true, false, false }, Stars("Star_").Select(s => s.gameObject.activeSelf));
		Engine.Run(2.3f);
		Assert.All(Stars("Star_"), s => Assert.True(s.gameObject.activeSelf));
		Assert.Equal(new[] { false, true, true }, Stars("NewStar_").Select(s => s.newStar));
		// Only the third new star is colored cyan.
		Assert.Equal(Color.cyan, Stars("NewStar_")[2].star.color);
		Assert.All(Stars("NewStar_"), s => Assert.False(s.gameObject.activeSelf));

		// The last earned star's bounce ends in StartNewStarTween: the new ones show.
		Engine.Run(1.2f);
		Assert.Equal(new[] { false, true, true }, Stars("NewStar_").Select(s => s.gameObject.activeSelf));
	}

	static StarBase[] Stars(string prefix)
	{
		// Returns stars 1 to 3 in that order, matching the order of the expected arrays.
		return Enumerable.Range(1, 3).Select(i => Engine.Find(prefix + i).GetComponent<StarBase>()).ToArray();
	}

	[Fact]
	public void SpecialStagesGrantTheirNewUnitOnceOrStartTheirCooldown()
	{
		Boot.Start();
		// Stage 1000 unlocks unit 6 at level 1 and writes a clear flag to PlayerPrefs; it records
		// no stage stars.
		BattleTests.Stage(1000, GameSystem.Difficult.Easy);
		GameSystem.instance.GameClearAnimation();
		Assert.Equal(1, SaveData.instance.oRMAccess.GetUnitMaxLevel(6));
		Assert.True(Result.getNewCharactoreFlag);
		Assert.Equal(1, PlayerPrefs.GetInt("Stage_1000Clear"));
		Assert.Empty(WorldManager.GetStageStars());

		// A second clear of the same stage grants nothing new.
		BattleTests.Stage(1000, GameSystem.Difficult.Easy);
		GameSystem.instance.GameClearAnimation();
		Assert.False(Result.getNewCharactoreFlag);

		// Stage 1002 instead starts the play lock, whose timer is set to playLockTime.
		BattleTests.Stage(1002, GameSystem.Difficult.Easy);
		GameSystem.instance.GameClearAnimation();
		Assert.Equal(SaveData.playLockTime, Data.playLockTimerExp);
	}
}
