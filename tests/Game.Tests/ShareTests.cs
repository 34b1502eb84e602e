/*
 * Taps the share buttons on the stage select and checks the rewards, the saved data and what was
 * sent. Environment variables set the country, whether the Twitter app exists, and the Facebook id
 * and friend list. Each of these is cleared in a finally block. Native calls are read from
 * AndroidJavaObject.Calls, and the server's share and invite records are read under State.Sync.
 */
using System;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>The map's tweet button (LINE works the same way) and the Facebook invite button.</summary>
public class ShareTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	/// <summary>A tap on the active object of that name, then frames until the server's answers are in.</summary>
	static void Tap(string name)
	{
		Boot.Tap(name);
		Boot.Settle();
	}

	[Fact]
	public void OnlyTheFirstTweetOfTheDayAddsALifeAndItIsSaved()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		// The life count is read before any tweet, so the check below gives the exact change.
		int lives = Data.chancePoint;

		Tap("TweetButton");
		Tap("TweetButton");

		Assert.Equal(lives + 1, Data.chancePoint);
		lock (Boot.Server.State.Sync)
			Assert.Equal(2, Boot.Server.State.SharesToday("twitter", Global.deviceId, 0));
		// The restart shows the extra life was saved.
		Boot.Restart();
		Assert.Equal(lives + 1, Data.chancePoint);
	}

	[Fact]
	public void WithoutTheTwitterAppTheErrorWindowSaysSoAndNothingIsSent()
	{
		// With this variable set to "0" the Twitter app counts as missing.
		Environment.SetEnvironmentVariable("GAME_TWITTER", "0");
		try
		{
			Boot.Start();
			Boot.Load("StageSelect000");
			Tap("TweetButton");

			MessageWindow error = Engine.Find("ShareErrorWindow").GetComponent<MessageWindow>();
			Assert.True(error.openFlag);
			Assert.Equal("インストールしてないよ！", error.label.text);
			// No native tweet call is made.
			Assert.DoesNotContain(AndroidJavaObject.Calls, c => c.Method == "tweet");
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_TWITTER", null);
		}
	}

	[Fact]
	public void InvitedFriendsGiveASoulEachOnceADayAndTheInviteUnlocksUnit10Once()
	{
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_ID", "fb-share-tests");
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_FRIENDS", "f1,f2");
		try
		{
			Boot.Start();
			Boot.Load("StageSelect000");
			int soul = Data.diamondPoint;

			Tap("InviteButton");
			// Each of the two friends gives one soul. A second invite on the same day adds none,
			// and the server keeps each friend once, in list order.
			Assert.Equal(soul + 2, Data.diamondPoint);
			Tap("InviteButton");
			Assert.Equal(soul + 2, Data.diamondPoint);
			lock (Boot.Server.State.Sync)
				Assert.Equal(new[] { "f1", "f2" }, Boot.Server.State.Invites["fb-share-tests"].Select(i => i.InvitedId));

			// Reloading the stage select applies the invites: unit 10 unlocks, the unlock window
			// opens, and every invite is marked as reflected.
			Boot.Load("StageSelect000");
			Assert.True(SaveData.instance.oRMAccess.GetUnitMaxLevel(10) > 0);
			Assert.True(UnityEngine.Object.FindObjectOfType<StageSelectManager>().unlockWindow.openFlag);
			lock (Boot.Server.State.Sync)
				Assert.All(Boot.Server.State.Invites["fb-share-tests"], i => Assert.True(i.Reflected));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_FACEBOOK_ID", null);
			Environment.SetEnvironmentVariable("GAME_FACEBOOK_FRIENDS", null);
		}
	}

	[Fact]
	public void AnEnglishPlayersTweetIsTheEnglishMessage()
	{
		Environment.SetEnvironmentVariable("GAME_COUNTRY", "US");
		try
		{
			Boot.Start();
			Boot.Load("StageSelect000");
			Tap("TweetButton");

			// With the country set to US, the tweet's first argument is the English message.
			Assert.Equal("Come and play!!\nhttp://share.example/game", AndroidJavaObject.Calls.Single(c => c.Method == "tweet").Args[0]);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_COUNTRY", null);
		}
	}
}
