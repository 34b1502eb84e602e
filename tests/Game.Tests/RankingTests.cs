/*
 * Drives the ranking scene against the in-process server and checks the rows it draws. Players()
 * empties the server's player table, seeds three other players and sends this device's status, so
 * each board's contents are known. Rows() then reads the visible RankingIndex rows top-down as
 * plain text. Tests change boards by tapping tabs and call Boot.Settle after each tap so the
 * server reply is in before they assert. Environment variables pick the country and the server
 * address.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Server;
using UnityEngine;
using Xunit;

public class RankingTests
{
	/// <summary>
	/// Looked up on every access, so it always reads the Ranking object of the scene loaded at that
	/// moment; it only works after Boot.Load("Ranking").
	/// </summary>
	static RankingManager Ranking { get { return Engine.Find("Ranking").GetComponent<RankingManager>(); } }

	/// <summary>The shown rows (not the template), top first: rank, name, points, country, flag sprite.</summary>
	static string[] Rows()
	{
		// The template row is skipped by reference. Rows are sorted by local y descending, so the
		// row highest on screen comes first, and each row's five fields are joined with single
		// spaces.
		return Engine.All.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<RankingIndex>()).Where(r => r != null && r != Ranking.indexOriginal)
			.OrderByDescending(r => r.transform.localPosition.y)
			.Select(r => string.Join(" ", r.rank.text, r.playerName.text, r.point.text, r.country.text, r.countrySprite.spriteName)).ToArray();
	}

	/// <summary>
	/// UserId is 1000 plus the current player count, so each newly added device gets a distinct id.
	/// Entries are keyed by device, so adding the same device again replaces the earlier entry.
	/// </summary>
	static void AddPlayer(string device, string name, string country, string achieve, string stages, DateTime updated)
	{
		// Every read or write of the server state in these tests takes State.Sync.
		lock (Boot.Server.State.Sync)
		{
			Player p = new Player { UserId = 1000 + Boot.Server.State.Players.Count, DeviceId = device, Name = name, Country = country, Achieve = achieve, Updated = updated };
			p.States[0] = stages;
			Boot.Server.State.Players[device] = p;
		}
	}

	/// <summary>The server holds only these players: three others, and this one with 3 + 2 stars and 2 stages, sent with the user status.</summary>
	static void Players()
	{
		// The table is cleared before Boot.Start, so the boards hold only the players added below
		// plus this device.
		lock (Boot.Server.State.Sync) Boot.Server.State.Players.Clear();
		Boot.Start();
		// Times come from the server's own clock, so "today" matches the server. Old, dated one
		// day earlier, appears only on yesterday's board.
		DateTime now = ServerStub.Clock();
		AddPlayer("rival", "Rival", "US", "333", "3", now);
		AddPlayer("zero", "Zero", "FR", "000", "0", now);
		AddPlayer("old", "Old", "JP", "3333", "40", now.AddDays(-1));
		SaveData.instance.data.userName = "Me";
		// Stars 3 and 2 give the 5pt expected for Me. Settle waits for the status reply, so Me is
		// on the server before the scene loads.
		SaveData.instance.data.stageStars.AddRange(new[] { 3, 2 });
		MainManager.instance.SaveUserStatus(MainManager.instance.SaveUserStatusFinish, null);
		Boot.Settle();
	}

	[Theory]
	[InlineData("JP", "現在の順位 : [FFFF22]2位", "現在の順位 : [FFFF22]圏外")]
	[InlineData("US", "Your rank : [FFFF22]2", "Your rank : [FFFF22]out of range")]
	public void TheStarBoardOfTodayThenTheWorldBoardOfYesterdayListTheScoredPlayers(string country, string rank, string outOfRange)
	{
		// The country sets both the flag shown for Me and the language of the self-rank label. It
		// is cleared in finally so later tests get the default.
		Environment.SetEnvironmentVariable("GAME_COUNTRY", country);
		try
		{
			Players();
			Boot.Load("Ranking");

			// Rival's achieve "333" sums to 9pt, above Me's 5pt. Zero scores 0 and is left out,
			// and Old is dated yesterday.
			Assert.Equal(new[] { "1th Rival 9pt US us", "2th Me 5pt " + country + " " + country.ToLower() }, Rows());
			Assert.Equal(rank, Ranking.selfRankLabel.text);
			Assert.False(Ranking.messageWindow.activeSelf);

			// The period is switched before the board, so the world board loads with yesterday's
			// period already set.
			Boot.Tap("YesterdayTab");
			Boot.Settle();
			Boot.Tap("WorldTab");
			Boot.Settle();
			// The world board shows Old's stages value, 40, as its points. Me has no entry there,
			// so the label reads out of range.
			Assert.Equal(new[] { "1th Old 40pt JP jp" }, Rows());
			Assert.Equal(outOfRange, Ranking.selfRankLabel.text);
			// A filter stays shown over the tab that is not selected: star and today here.
			Assert.True(!Ranking.worldFilter.activeSelf && Ranking.starFilter.activeSelf);
			Assert.True(!Ranking.yesterdayFilter.activeSelf && Ranking.todayFilter.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_COUNTRY", null);
		}
	}

	[Fact]
	public void TheLocalBoardListsTheSavedScoresBestFirst()
	{
		Boot.Start();
		SaveData.instance.data.userName = "Me";
		// Three scores are saved, including a zero; the local board lists only the two non-zero
		// ones, highest first.
		foreach (int score in new[] { 1200, 0, 3400 }) SaveData.instance.ScoreSave(score);
		Boot.Load("Ranking");

		Boot.Tap("LocalTab");
		Boot.Settle();

		// With no country variable set, rows show JP.
		Assert.Equal(new[] { "1th Me 3400pt JP jp", "2th Me 1200pt JP jp" }, Rows());
	}

	[Fact]
	public void ANetworkErrorIsShownUntilATap()
	{
		Boot.Start();
		// The stub is started on port 0 and stopped at once, which leaves a URL that nothing
		// answers, so the ranking request fails.
		ServerStub stopped = ServerStub.Start(0);
		stopped.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", stopped.BaseUrl);
		Boot.Load("Ranking");

		Assert.True(Ranking.messageWindow.activeSelf);
		Assert.Equal("Network error", Ranking.messageText.text);
		// One frame without input keeps the error up; only a mouse-button release followed by a
		// frame closes it.
		Engine.Frame();
		Assert.True(Ranking.messageWindow.activeSelf);
		Input.SetMouseButtonUp(0);
		Engine.Frame();
		Assert.False(Ranking.messageWindow.activeSelf);
		Assert.Empty(Rows());
	}

	[Fact]
	public void TheNameTypedThereIsSavedAndSentAndBackReturnsWhereItCameFrom()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		Boot.Tap("rankingButton");
		// One second of frames lets the scene change to Ranking finish.
		Engine.Run(1f);
		Assert.Equal("Ranking", Application.loadedLevelName);

		Ranking.uiInput.text = "Tama";
		Engine.Find("NameSaveButton").SendMessage("OnClick");
		Boot.Settle();
		Assert.Equal("Tama", SaveData.instance.data.userName);
		// The saved name is also sent; the server stores it under this device's id.
		lock (Boot.Server.State.Sync) Assert.Equal("Tama", Boot.Server.State.Players[Global.deviceId].Name);

		Engine.Find("BackButton").SendMessage("OnClick");
		Boot.Settle();
		// Back returns to StageSelect000 because Ranking was opened from there. When Ranking is
		// loaded directly, Back goes to ModeSelect instead.
		Engine.Frames(30);
		Assert.Equal("StageSelect000", Application.loadedLevelName);
		Boot.Load("Ranking");
		Engine.Find("BackButton").SendMessage("OnClick");
		Engine.Frames(30);
		Assert.Equal("ModeSelect", Application.loadedLevelName);
	}

	[Fact]
	public void FromTheLocalBoardTheStarAndWorldTabsLoadTheirBoardsWithTheirPeriodsAgain()
	{
		Players();
		SaveData.instance.ScoreSave(1200);
		Boot.Load("Ranking");

		// Each tab tap is followed by Settle, so every board asserted below comes from a fresh
		// server reply.
		Boot.Tap("LocalTab");
		Boot.Settle();
		Assert.Equal(new[] { "1th Me 1200pt JP jp" }, Rows());
		Boot.Tap("StarTab");
		Boot.Settle();
		Assert.Equal(new[] { "1th Rival 9pt US us", "2th Me 5pt JP jp" }, Rows());

		Boot.Tap("LocalTab");
		Boot.Settle();
		Boot.Tap("WorldTab");
		Boot.Settle();
		// World is tapped from the local board, then Yesterday, and the world board for yesterday
		// is shown.
		Boot.Tap("YesterdayTab");
		Boot.Settle();
		Assert.Equal(new[] { "1th Old 40pt JP jp" }, Rows());
	}

	[Fact]
	public void AReplyWithNoListIsAnErrorThatATapClosesAndZeroPointEntriesAreLeftOutOfTheRows()
	{
		Boot.Start();
		// a server that answers every request with this body
		string body = "null";
		// Binding to port 0 picks a free loopback port; the probe is stopped so HttpListener can
		// take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(address + "/");
		listener.Start();
		Task.Run(() =>
		{
			try
			{
				// The loop ends when listener.Close in finally makes GetContext throw, and the
				// catch absorbs that exception.
				while (true)
				{
					HttpListenerContext context = listener.GetContext();
					context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
					context.Response.Close();
				}
			}
			catch (Exception) { }
		});
		try
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", address);
			Boot.Load("Ranking");

			// A body of "null" holds no rank list, and the scene treats that the same as a failed
			// request.
			Assert.Equal("Network error", Ranking.messageText.text);
			Input.SetMouseButtonUp(0);
			Engine.Frame();
			Assert.False(Ranking.messageWindow.activeSelf);

			body = "{\"rankList\":[{\"rankNo\":1,\"point\":0,\"userName\":\"Zero\",\"countryCode\":\"FR\"},"
				+ "{\"rankNo\":2,\"point\":3,\"userName\":\"Rival\",\"countryCode\":\"US\"}],\"selfRank\":0}";
			Boot.Tap("WorldTab");
			Boot.Settle();
			// The zero-point entry is dropped, so Rival is shown as 1th even though the reply
			// gives it rankNo 2.
			Assert.Equal(new[] { "1th Rival 3pt US us" }, Rows());
			Assert.False(Ranking.messageWindow.activeSelf);
		}
		finally
		{
			listener.Close();
		}
	}
}
