/*
 * Checks the daily login bonus by setting ServerStub.Clock to chosen times and reloading the map.
 * MapOn runs two frames and settles the server requests so the bonus check is answered, then waits
 * for the logo. Cell reads one day's grid cell, five days to a row. The first start on each day
 * grants that day's item and counts the day; a second start on the same day grants nothing; after
 * a missed day, the consecutive count goes back to 1. The test restores the clock in finally so
 * later tests see the server's own time.
 */
using System;
using Server;
using UnityEngine;
using Xunit;

public class LoginBonusTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	static LoginBonus Bonus { get { return Engine.Find("loginBonusWindow").GetComponent<LoginBonus>(); } }

	/// <summary>The map on that server day, its check answered and the logo faded in.</summary>
	static void MapOn(DateTime day)
	{
		ServerStub.Clock = () => day;
		Boot.Load("StageSelect000");
		Engine.Frames(2);
		Boot.Settle();
		Engine.Run(1.5f);
	}

	/// <summary>A day of the grid: check (today), filter (past) or neither (future).</summary>
	static string Cell(int day)
	{
		// Five cells to a row: day 7 is column (7 - 1) % 5 = 1, row (7 - 1) / 5 = 1, so it is
		// bonus_1_1.
		LoginBonusBase cell = Engine.Find("bonus_" + (day - 1) % 5 + "_" + (day - 1) / 5).GetComponent<LoginBonusBase>();
		return cell.check.gameObject.activeSelf ? "today " + cell.frame.spriteName : cell.filter.gameObject.activeSelf ? "past" : "future";
	}

	[Fact]
	public void TheFirstStartOfADayGrantsThatDaysItemAndCountsTheDays()
	{
		DateTime day1 = new DateTime(2030, 5, 10, 9, 0, 0);
		Func<DateTime> clock = ServerStub.Clock;
		try
		{
			Boot.Start();
			int lives = Data.chancePoint, coin = Data.coin, continues = Data.continuePoint;
			MapOn(day1);
			Assert.True(Bonus.loginBonusPanel.activeSelf && Bonus.messageWindow.openFlag);
			Assert.Equal("通算ログイン1日目 連続ログイン1日目", Bonus.totalLabel.text + " " + Bonus.continueLabel.text);
			// Day 1's item is one life.
			Assert.Equal(lives + 1, Data.chancePoint);
			Assert.Equal(new[] { "today login_bonus_frame_2", "future" }, new[] { Cell(1), Cell(2) });
			Boot.Tap("loginBonusCloseButton");
			Assert.False(Bonus.loginBonusPanel.activeSelf || Bonus.messageWindow.openFlag);

			// Day 2 grants 500 coin, both in memory and in the saved coin row.
			MapOn(day1.AddDays(1).AddHours(5));
			Assert.Equal("通算ログイン2日目 連続ログイン2日目", Bonus.totalLabel.text + " " + Bonus.continueLabel.text);
			Assert.Equal(coin + 500, Data.coin);
			Assert.Equal(coin + 500, SaveData.instance.oRMAccess.GetDataInt((int)SaveData.tbl_data_int_index.coin).Data);
			Assert.Equal(new[] { "past", "today login_bonus_frame_2", "future" }, new[] { Cell(1), Cell(2), Cell(3) });

			// Five hours later on the same day, the panel stays shut and the coin is unchanged.
			MapOn(day1.AddDays(1).AddHours(10));
			Assert.False(Bonus.loginBonusPanel.activeSelf);
			Assert.Equal(coin + 500, Data.coin);

			// Day 4, after a missed day: the total goes to 3, the consecutive count back to 1, and
			// a continue point is granted.
			MapOn(day1.AddDays(3));
			Assert.Equal("通算ログイン3日目 連続ログイン1日目", Bonus.totalLabel.text + " " + Bonus.continueLabel.text);
			Assert.Equal(continues + 1, Data.continuePoint);
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			ServerStub.Clock = clock;
		}
	}
}
