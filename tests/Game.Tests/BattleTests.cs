/*
 * Loads the Stage scene on a fresh save and checks battle rules through the game's own objects:
 * taps on units, the continue window, dragged items, damage and knockback figures, lane buffs,
 * healing, retargeting and enemy skills. Every test begins with Boot.Start, and most then call
 * Stage. Stage sets the stage number and difficulty statics before the load so the scene can read
 * them, then runs out the count down. Enemy and Target clone the game's enemy template into the
 * field so damage can be dealt by hand. Drop replays an NGUI press, drag and release of an item
 * icon. Popups reads the texts of damage labels still playing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }
	static GameSystem Game { get { return GameSystem.instance; } }

	/// <summary>The Stage scene as the map starts it: stage and difficulty set, then the count down run out.</summary>
	internal static void Stage(int stage, GameSystem.Difficult difficult)
	{
		// A fixed seed makes the random draws in the stage repeat from run to run, so frame-timed
		// asserts stay stable.
		UnityEngine.Random.InitState(5);
		WorldManager.SetStageNumber(stage);
		GameSystem.difficult = difficult;
		Boot.Load("Stage");
		// 3.5 seconds of frames outlast the count down, so the fight is running when Stage
		// returns.
		Engine.Run(3.5f);
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		// The frame limit is seconds over the fixed step. At a step of 0.02, 150 seconds allows
		// 7500 frames. The loop ends early once done holds.
		for (int i = 0; i < seconds / Engine.FixedStep && !done(); i++)
		{
			Engine.Frame();
		}
		// Checked again after the loop, so running out of frames fails the test instead of passing
		// silently.
		Assert.True(done());
	}

	static List<string> Popups()
	{
		// Only labels still playing are read, and FrameLoopTests shows a finished label has its
		// text cleared. The list order is Game.damageLabels' order, not the order of the hits.
		return Game.damageLabels.Where(l => l.playflag).Select(l => l.damageLabel.text).ToList();
	}

	static EnemyBase Enemy(int hitPoint, int sp1, int sp2)
	{
		EnemyBase enemy = UnityEngine.Object.Instantiate(Game.enemyTemplate);
		// The clone takes the template's parent, so the local positions set here and in Target are
		// field coordinates.
		enemy.transform.parent = Game.enemyTemplate.transform.parent;
		enemy.transform.localPosition = new Vector3(0, 100, 0);
		// Max and current hit points are set together, so the enemy starts at full health and
		// percentage checks start from 100%.
		enemy.hitPointMax = enemy.hitPoint = hitPoint;
		enemy.sp1 = sp1;
		enemy.sp2 = sp2;
		enemy.gameObject.SetActive(true);
		// One frame after activation, before the caller deals damage or moves it.
		Engine.Frame();
		return enemy;
	}

	[Fact]
	public void StageOneOnEasyIsWonFromTheStageSceneAndTheResultIsSaved()
	{
		Boot.Start();
		int coin = Data.coin;
		// Gives the first deck unit an arm; its attack is checked below as 60 + 10.
		SaveData.instance.oRMAccess.InsertArms(0, 1, SaveData.instance.oRMAccess.GetDeckUnit()[0].id);
		Boot.Load("StageSelect000");
		Stage(1, GameSystem.Difficult.Easy);
		Assert.Equal(new[] { "PlayerBase", "PlayerGunz", "PlayerMagic", "PlayerGunz", "PlayerBonze" }, Game.players.Select(p => p.GetType().Name));
		Assert.Equal(60 + 10, Game.players[0].attack);
		Assert.Equal(16, Game.totalenemy);

		// Sends out all five units in turn; each one then reports status 2.
		for (int i = 1; i <= 5; i++)
		{
			Boot.Tap("player" + i);
		}
		Assert.All(Game.players, p => Assert.Equal(2, p.currentStatus));
		// No further input: the units clear stage 1 on Easy by themselves within 150 seconds of
		// frames.
		RunUntil(() => Game.resultWindow.gameObject.activeSelf, 150f);

		// An Easy clear is stored as one star, both in WorldManager's list and in the saved stage
		// row (0, 1).
		Assert.Equal(1, WorldManager.GetStageStars()[0]);
		Assert.Equal(1, SaveData.instance.oRMAccess.GetStage(0, 1).Stage_Data);
		Assert.Equal(1, Data.stageClearTotal);
		Assert.Equal(1, Data.countEasy);
		// The coin, exp and star rewards are checked only after the result window is tapped and
		// 3.5 seconds pass, once the retry button is up.
		Boot.Tap("ResultWindow");
		Engine.Run(3.5f);
		Assert.True(Game.resultWindow.retryButton.gameObject.activeSelf);
		Assert.Equal(coin + 100, Data.coin);
		Assert.All(SaveData.instance.oRMAccess.GetDeckUnit(), u => Assert.Equal(30, u.exp));
		Assert.True(Engine.Find("Star_1").activeSelf);
		Assert.Empty(Engine.Exceptions);

		// Retry goes back to the map with the next stage, 2, selected and its ready window open.
		Boot.Tap("retryButton");
		Engine.Run(3f);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Assert.Equal(2, WorldManager.GetStageNumber());
		Assert.True(Engine.All.First(o => o.GetComponent<StageSelectManager>() != null).GetComponent<StageSelectManager>().readyWindow.openFlag);
	}

	[Fact]
	public void TheUnitsAnswerTapsToTheFieldChosenBackAndSwapped()
	{
		Boot.Start();
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase first = Game.players[0], second = Game.players[1];

		// A tap on a resting unit sends it forward from y -277 (status 2).
		Boot.Tap("player1");
		Engine.Run(1.5f);
		Assert.Equal(2, first.currentStatus);
		Assert.True(first.transform.localPosition.y > -277f);
		// A second tap on a unit in the field selects it and shows its range sprite. A tap on unit
		// 2 then swaps their lines and hides the sprite.
		Boot.Tap("player1");
		Assert.True(first.AttacRangeSprite.gameObject.activeSelf);
		Boot.Tap("player2");
		Engine.Run(1f);
		Assert.False(first.AttacRangeSprite.gameObject.activeSelf);
		Assert.Equal(2, first.line);
		Assert.Equal(1, second.line);
		Assert.Equal(0f, first.transform.localPosition.x);
		Assert.Equal(0f, first.status.transform.localPosition.x);

		// The first tap selects and the second calls the unit back (status 1). A second later it
		// rests again (status 0) at y -277.
		Boot.Tap("player1");
		Boot.Tap("player1");
		Assert.Equal(1, first.currentStatus);
		Engine.Run(1f);
		Assert.Equal(0, first.currentStatus);
		Assert.Equal(-277f, first.transform.localPosition.y);
	}

	[Fact]
	public void LosingOpensTheContinueWindowWhichRevivesPushesBackOrGivesUp()
	{
		Boot.Start();
		Stage(1, GameSystem.Difficult.Easy);
		Engine.Run(1f);
		// The first active enemy; its y is kept to measure the push back on a continue.
		EnemyBase enemy = Engine.All.Select(o => o.GetComponent<EnemyBase>()).First(e => e != null && e.gameObject.activeInHierarchy);
		float y = enemy.transform.localPosition.y;
		// One continue point makes the first continue free.
		Data.continuePoint = 1;
		foreach (PlayerBase player in Game.players)
		{
			// 10000 damage to every unit kills the team, which opens the continue window and stops
			// the game.
			player.Damage(10000, 1, 1, false, 0);
		}
		Assert.True(Game.continueWindow.openFlag);
		Assert.True(Game.stop);

		Boot.Tap("continueButton");
		Engine.Run(0.1f);
		Assert.False(Game.continueWindow.openFlag);
		Assert.All(Game.players, p => Assert.Equal(p.hitPointMax, p.hitPoint));
		// A continue pushes the enemy up by 295 to 300 from where it stood, heals every unit to
		// full and resets the defence count to 10.
		Assert.InRange(enemy.transform.localPosition.y, y + 295, y + 300);
		Assert.Equal(0, Data.continuePoint);
		Assert.Equal(10, Game.defenceNumber);

		// The defence count spent with no continue point left: a ticket bought with Soul points continues.
		Game.defenceNumber = 1;
		// With one defence left, moving the enemy to y -470 makes the breach that reopens the
		// window. The continue point is now 0, so it must be paid for.
		enemy.transform.localPosition = new Vector3(enemy.transform.localPosition.x, -470, 0);
		Engine.Run(1f);
		Assert.True(Game.continueWindow.openFlag);
		// 5 Soul points pay for exactly one ticket: they end at 0 and the continue point stays 0.
		Data.diamondPoint = 5;
		Boot.Tap("continueButton");
		Boot.Tap("BuyConfirmation");
		Assert.False(Game.continueWindow.openFlag);
		Assert.Equal(0, Data.diamondPoint);
		Assert.Equal(0, Data.continuePoint);

		foreach (PlayerBase player in Game.players)
		{
			player.Damage(10000, 1, 1, false, 0);
		}
		// Giving up goes to the result with no coin, counts one game over and saves no star.
		Boot.Tap("giveUpButton");
		Assert.True(Game.resultWindow.gameObject.activeSelf);
		Assert.Equal(0f, Game.resultWindow.getCoin);
		Assert.Equal(1, Data.stageGameOverTotal);
		Assert.Empty(WorldManager.GetStageStars());
	}

	[Fact]
	public void AContinueAfterTheLastEnemysBreachEndsAsAClear()
	{
		Boot.Start();
		// Two continue points cover the two times the window opens on stage 5.
		Data.continuePoint = 2;
		Stage(5, GameSystem.Difficult.Easy);
		// Each pass waits up to 300 seconds for the window and continues. After the second, the
		// enemy total is 0 and the stage still ends as a clear.
		for (int i = 0; i < 2; i++)
		{
			RunUntil(() => Game.continueWindow.openFlag, 300f);
			Boot.Tap("continueButton");
		}
		Assert.Equal(0, Game.totalenemy);
		RunUntil(() => Game.resultWindow.gameObject.activeSelf, 10f);
		Assert.Equal(1, Data.stageClearTotal);
	}

	[Fact]
	public void DraggedItemsHealTheirSlotAndReviveTheirLineWhileStockLasts()
	{
		Boot.Start();
		// 7 recoveries and 1 resurrection in stock. The battle count starts at recoveryMaxNum
		// rather than 7.
		Data.recovery = 7;
		Data.resurrection = 1;
		Stage(1, GameSystem.Difficult.Easy);
		Assert.Equal(StageSelectManager.recoveryMaxNum, Game.recoveryNum);
		PlayerBase first = Game.players[0], third = Game.players[2];
		first.hitPoint = 100;
		third.Death();

		// x -192 is the first lane's slot. The unit heals 60, from 100 to 160. The battle count
		// falls to 4 and the saved stock from 7 to 6.
		Drop("recover", -192);
		Assert.Equal(160, first.hitPoint);
		Assert.Contains("60", Popups());
		Assert.Equal(4, Game.recoveryNum);
		Assert.Equal(6, Data.recovery);

		// x 0 is the third lane's slot. Its dead unit comes back at 100 hit points, using the one
		// resurrection.
		Drop("resurrection", 0);
		Assert.False(third.deathFlag);
		Assert.Equal(100, third.hitPoint);
		Assert.Equal(0, Game.resurrectionNum);

		// With no resurrection left, a second drop leaves the unit dead.
		third.Death();
		Drop("resurrection", 0);
		Assert.True(third.deathFlag);
		Assert.Equal(0, Data.resurrection);
	}

	/// <summary>Press, drag to the slot at x of the item's parent and y -250, release.</summary>
	static void Drop(string item, float x)
	{
		GameObject icon = Engine.Find(item);
		Vector3 start = icon.transform.localPosition;
		// OnPress true picks the icon up. The touch point is set in world space through the icon's
		// parent, so OnDrag aims at slot (x, -250), and OnPress false drops it there.
		icon.SendMessage("OnPress", true);
		UICamera.lastTouchPosition = icon.transform.parent.TransformPoint(new Vector3(x, -250, 0));
		icon.SendMessage("OnDrag", Vector2.zero);
		icon.SendMessage("OnPress", false);
		// After a drop the icon is back where it started.
		Assert.Equal(start, icon.transform.localPosition);
	}

	[Fact]
	public void EnemyDamageIsCountedInTenthsCutByResistancesAndKnocksBack()
	{
		Boot.Start();
		Stage(1, GameSystem.Difficult.Easy);
		// An enemy with both skill values 0 and 100 hit points at y 100.
		EnemyBase enemy = Enemy(100, 0, 0);

		// Damage is counted in tenths: 27 and 15 make 42 tenths, 4.2. With the tenths carried, 100
		// falls to 96.
		enemy.Damage(27, 0, 1, 1, false, 1, false);
		enemy.Damage(15, 20, 1, 1, false, 1, false);
		Assert.Equal(96, enemy.hitPoint);
		Engine.Run(0.2f);
		// The 20 in the second hit pushes the enemy back from y 100 to 120.
		Assert.Equal(120f, enemy.transform.localPosition.y, 1);

		// 70 over 3 hits shows 3, 2 and 2 (7 = 3 + 2 + 2 at 7 / 3).
		enemy.Damage(70, 0, 3, 1, false, 1, false);
		// Skip(2) drops the popups of the two earlier hits.
		Assert.Equal(new[] { "3", "2", "2" }, Popups().Skip(2));

		// With skill values 1 and 4, one of the two 200-tenth hits is cut to 9 and the other lands
		// in full as 20.
		EnemyBase armoured = Enemy(100, 1, 4);
		armoured.Damage(200, 20, 1, 1, false, 1, false);
		armoured.Damage(200, 20, 1, 1, false, 2, false);
		Assert.Equal(100 - 9 - 20, armoured.hitPoint);

		// With sp1 15, the knockbacks of 50 move it only 30 in all by the first check, to y 130.
		// The hit whose last argument is true adds 30 more, to 160.
		EnemyBase heavy = Enemy(100, 15, 0);
		heavy.Damage(10, 50, 1, 1, false, 1, false);
		heavy.bossFlag = true;
		heavy.Damage(10, 50, 1, 1, false, 1, false);
		Engine.Run(0.2f);
		Assert.Equal(130f, heavy.transform.localPosition.y, 1);
		heavy.Damage(10, 50, 1, 1, false, 1, true);
		Engine.Run(0.2f);
		Assert.Equal(160f, heavy.transform.localPosition.y, 1);
	}

	[Fact]
	public void PlayerDamageIsSplitIntoPopupsAndNeverBelowOne()
	{
		Boot.Start();
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase player = Game.players[0];
		int hitPoint = player.hitPoint;

		// 10 split over 3 hits shows 4, 3 and 3: the remainder goes to the first popup.
		player.Damage(10, 3, 1, false, 0);
		Assert.Equal(new[] { "4", "3", "3" }, Popups());
		// A hit of 0 still takes 1, so the total loss is 10 + 1 = 11.
		player.Damage(0, 1, 1, false, 0);
		Assert.Equal(hitPoint - 11, player.hitPoint);
		Assert.Equal("1", Popups().Last());
	}

	/// <summary>The deck: these units at level 1 in lanes 1 on.</summary>
	static void Deck(params int[] units)
	{
		// The unit table is emptied first, so the deck is exactly these units, with units[i] in
		// lane i + 1.
		SaveData.instance.oRMAccess.TruncateUnit();
		for (int i = 0; i < units.Length; i++)
		{
			SaveData.instance.oRMAccess.InsertUnit(units[i], 1, i + 1, -1, 0);
		}
	}

	/// <summary>A still enemy (monsters stopped) at x, y of the field that the units' rays see, never knocked back (sp 17).</summary>
	static EnemyBase Target(float x, float y)
	{
		// Enemies are stopped so the target stays where it is placed.
		Game.monsterStop = true;
		EnemyBase enemy = Enemy(100000, 17, 0);
		enemy.transform.localPosition = new Vector3(x, y, 0);
		// The collider is switched on so the units' rays can find the target.
		enemy.colider.enabled = true;
		return enemy;
	}

	[Fact]
	public void ALaneBuffCountsOnceInEachAttackAndEachHitTaken()
	{
		Boot.Start();
		// Units 5, 1, 3, 10 and 11 in lanes 1 to 5. The fifth is the Paladin, sent out before the
		// loop.
		Deck(5, 1, 3, 10, 11);
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase paladin = Game.players[4];
		Boot.Tap("player5");

		// The Paladin (+10% attack and defence to its lane) joins each lane in turn, itself last with a
		// second enemy that only its right side ray reaches; the Missile Trooper's enemy stands beyond
		// its left one. Ten attacks on each enemy: the first deals the buffed attack or its critical
		// (x1.5), and none more than a critical, the tenths carried.
		foreach (PlayerBase unit in Game.players)
		{
			float x = unit.transform.localPosition.x;
			// The lane 4 unit's enemy stands at y 400 instead of 250. The Paladin gets a second
			// enemy 120 to its right.
			EnemyBase[] enemies = unit == paladin ? new[] { Target(x, 250), Target(x + 120, 250) } : new[] { Target(x, unit.line == 4 ? 400 : 250) };
			// Moving the Paladin's line to this unit's lane puts the unit under its buff.
			paladin.line = unit.line;
			if (unit != paladin)
			{
				Boot.Tap("player" + unit.line);
			}
			List<int>[] hits = enemies.Select(e => new List<int>()).ToArray();
			int[] hitPoints = enemies.Select(e => e.hitPoint).ToArray();
			// Each frame, a change in an enemy's hit points is recorded as one hit, so the loop
			// waits until every enemy has taken ten.
			RunUntil(() =>
			{
				for (int i = 0; i < enemies.Length; i++)
				{
					if (enemies[i].hitPoint != hitPoints[i]) hits[i].Add(hitPoints[i] - enemies[i].hitPoint);
					hitPoints[i] = enemies[i].hitPoint;
				}
				return hits.All(h => h.Count >= 10);
			}, 60f);
			// +10% in integers: an attack of 60 gives 66, a normal hit of 66 / 10 = 6 and a
			// critical of 99 / 10 = 9.
			int buffed = unit.attack * 11 / 10;
			foreach (List<int> h in hits)
			{
				Assert.Contains(h[0], new[] { buffed / 10, buffed * 3 / 2 / 10 });
				// The upper bound is the critical in tenths rounded up, (99 + 9) / 10 = 10 for 66,
				// because carried tenths can add one to a hit.
				Assert.All(h, d => Assert.InRange(d, 1, (buffed * 3 / 2 + 9) / 10));
			}
		}

		int paladinHitPoint = paladin.hitPoint;
		for (int i = 0; i < 3; i++)
		{
			paladin.Damage(20, 1, 1, false, 0);
		}
		// Three hits of 20 taken in the buffed lane cost 60 in all.
		Assert.Equal(paladinHitPoint - 60, paladin.hitPoint);
	}

	[Fact]
	public void APriestHealsTheFirstLane()
	{
		Boot.Start();
		Deck(5, 1, 2, 3, 4);
		Stage(1, GameSystem.Difficult.Easy);
		Game.monsterStop = true;
		PlayerBase priest = Game.players[0];
		Boot.Tap("player1");
		// From 100 hit points, 5.1 seconds in lane 1 bring the priest to exactly 115.
		priest.hitPoint = 100;
		Engine.Run(5.1f);
		Assert.Equal(115, priest.hitPoint);
	}

	[Fact]
	public void AUnitScansAgainWhenItsTargetDiesBeforeTheBlowAndIsShownWhenRevived()
	{
		Boot.Start();
		Data.resurrection = 1;
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase unit = Game.players[0];
		EnemyBase enemy = Target(-120, 250);
		Boot.Tap("player1");
		// Waits until the unit leaves its rest y of -277, then runs frames until its y stops
		// changing.
		RunUntil(() => unit.transform.localPosition.y > -277f, 3f);
		float y;
		do
		{
			y = unit.transform.localPosition.y;
			Engine.Frame();
		}
		while (unit.transform.localPosition.y != y);
		// The enemy was seen in this frame, and dies before the next.
		enemy.Death();
		Engine.Run(3f);
		// After scanning again, it settles at y 130.
		Assert.Equal(130f, unit.transform.localPosition.y);

		unit.Death();
		Engine.Frame();
		// x -192 is lane 1's slot. Half a second later the revived unit is drawn again at full
		// alpha.
		Drop("resurrection", -192);
		Engine.Run(0.5f);
		Assert.False(unit.deathFlag);
		Assert.True(unit.sprite.enabled);
		Assert.Equal(1f, unit.sprite.alpha);
	}

	[Fact]
	public void AGunnerShootsAgainAfterAHitAndAfterAMiss()
	{
		Boot.Start();
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase gunner = Game.players[3];
		EnemyBase first = Target(240, 250);
		Boot.Tap("player4");
		// Two hits in a row on the first enemy.
		for (int i = 0; i < 2; i++)
		{
			int hitPoint = first.hitPoint;
			RunUntil(() => first.hitPoint < hitPoint, 10f);
		}

		// The next shot is halfway when its enemy dies; a new one comes in below it.
		RunUntil(() => gunner.bullet.activeSelf && gunner.bullet.transform.localPosition.y > 0, 10f);
		first.Death();
		EnemyBase second = Target(240, -100);
		// The new enemy at y -100 must take a hit, so the gunner has fired again.
		RunUntil(() => second.hitPoint < 100000, 10f);
	}

	[Fact]
	public void ACountDownStoppedThenShownAgainCountsDownAndStartsTheFight()
	{
		Boot.Start();
		WorldManager.SetStageNumber(1);
		GameSystem.difficult = GameSystem.Difficult.Easy;
		Boot.Load("Stage");
		CountDown countDown = Engine.Find("countDown").GetComponent<CountDown>();
		Engine.Run(1f);
		// The count down is stopped, then its object is switched off and on. 3.5 seconds later the
		// game is no longer stopped and the count down has hidden itself.
		countDown.SendMessage("CountDownStop");
		countDown.gameObject.SetActive(false);
		countDown.gameObject.SetActive(true);
		Engine.Run(3.5f);
		Assert.False(Game.stop);
		Assert.False(countDown.gameObject.activeSelf);
	}

	[Fact]
	public void AnEnemyOfSkills10And11RagesOnlyAtLowHealthAndImage10StopsToShootBelowTheLine()
	{
		Boot.Start();
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase player = Game.players[1];
		Boot.Tap("player2");
		Engine.Run(1.5f);
		EnemyBase enemy = Enemy(100000, 10, 11);
		// At full health the sprite is white.
		Assert.Equal(Color.white, enemy.GetComponent<UISprite>().color);
		enemy.imageId = 10;
		enemy.attack = 40;
		enemy.atCount = 1;
		enemy.speed = 100;
		enemy.bossFlag = true;
		int hitPoint = player.hitPoint;
		RunUntil(() => player.hitPoint < hitPoint, 3f);
		// The hit taken is 40 or 50; both pass.
		Assert.Contains(hitPoint - player.hitPoint, new[] { 40, 50 });
		// Ranged after its melee hit below y -70, it stops at once to shoot.
		float y = enemy.transform.localPosition.y;
		Assert.True(y < -70f);
		Engine.Run(0.5f);
		// Half a second later it has moved at most 5 down from that y.
		Assert.InRange(enemy.transform.localPosition.y, y - 5f, y);

		// 25% left: the enraged colour; a kill takes no defence.
		int defence = Game.defenceNumber, total = Game.totalenemy;
		// 7500 tenths are 750, so 1000 hit points fall to 250, the 25% that brings the enraged
		// colour.
		EnemyBase weak = Enemy(1000, 10, 0);
		weak.Damage(7500, 0, 1, 1, true, 1, false);
		Engine.Frame();
		Assert.Equal(new Color(1f, 64f / 255, 64f / 255), weak.GetComponent<UISprite>().color);
		// Its magic hit effect hides even when a long frame jumps past its last step.
		EffectAnimation effect = Game.effects.First(e => e.playflag && e.sprite.spriteName == "ef_magic_1_1");
		Engine.Run(0.3f);
		// A time scale of 6 for one frame makes that frame long enough to pass the effect's last
		// step.
		Time.timeScale = 6f;
		Engine.Frame();
		Time.timeScale = 1f;
		Engine.Frame();
		Assert.False(effect.gameObject.activeSelf);
		// The kill takes one from the enemy total and nothing from the defence count.
		weak.Damage(10000, 0, 1, 1, false, 1, false);
		Engine.Run(1.5f);
		Assert.Equal(defence, Game.defenceNumber);
		Assert.Equal(total - 1, Game.totalenemy);
	}

	[Fact]
	public void ARevivalDroppedOnALineOfLivingHeroesKeepsItsStock()
	{
		Boot.Start();
		Data.resurrection = 1;
		Stage(1, GameSystem.Difficult.Easy);
		PlayerBase third = Game.players[2];
		third.hitPoint = 100;

		// x 0 is lane 3's slot, whose unit is alive at 100. Nothing changes and neither the battle
		// count nor the saved stock is spent.
		Drop("resurrection", 0);
		Assert.Equal(100, third.hitPoint);
		Assert.Equal(1, Game.resurrectionNum);
		Assert.Equal(1, Data.resurrection);
	}

	[Fact]
	public void BattleSoundsBeyondTheirOwnListsAreSkipped()
	{
		Boot.Start();
		MainManager.instance.PlayBattlePlayerSound(0);
		MainManager.instance.PlayBattleEnnemySound(0);
		// Sound index 0 is played on both lists, and no exception may be logged.
		Assert.Empty(Engine.Exceptions);
	}
}
