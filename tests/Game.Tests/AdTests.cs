/*
 * Drives the stage map scene and checks the native ad calls recorded in AndroidJavaObject.Calls.
 * The icon test removes the icon rows from the server's ad table under its lock, so the map loads
 * with the icon hidden. It then swaps a fresh table back in inside finally, so a failed assert
 * cannot leave later tests without the icon rows. The dialog test presses the back key through
 * Escape, counts the dialog manager's recorded show calls, and answers each dialog with a
 * different button.
 */
using System.Linq;
using Cross.Android.Ad;
using Server;
using UnityEngine;
using Xunit;

/// <summary>The map's ad icon and its exit dialog on the back key, from the server's ad table.</summary>
public class AdTests
{
	static void Escape()
	{
		// The key-up alone does nothing until a frame runs, so Escape always advances one frame
		// after it.
		Input.SetKeyUp(KeyCode.Escape);
		Engine.Frame();
	}

	static int DialogsShown()
	{
		// Counts over the whole recorded call list, so the count only grows within a test: the
		// second dialog brings it to 2.
		return AndroidJavaObject.Calls.Count(c => c.Method == "show" && c.Class == "cross.android.ad.AdMobDialogManager");
	}

	[Fact]
	public void TheAdIconShowsOnlyWhenTheTableHasAnAdForItAndATapShowsTheInterstitial()
	{
		Boot.Start();
		lock (Boot.Server.State.Sync)
			Boot.Server.State.AdTable.RemoveAll(r => r.Type == (int)AdType.Icon);
		try
		{
			Boot.Load("StageSelect000");
			Assert.False(Engine.Find("AdIcon").activeSelf);
		}
		finally
		{
			lock (Boot.Server.State.Sync)
				Boot.Server.State.AdTable = Tables.AdTable();
		}

		Boot.Load("StageSelect000");
		GameObject icon = Engine.Find("AdIcon");
		Assert.True(icon.activeSelf);
		icon.SendMessage("OnClick");
		Assert.Contains(AndroidJavaObject.Calls, c => c.Class == "cross.android.ad.InterstitialManager" && c.Method == "show"
			&& (string)c.Args[0] == "AdMob" && (string)c.Args[1] == "http://ads.example/admob");
	}

	[Fact]
	public void TheExitDialogQuitsOpensTheLinkOrClosesAndIgnoresASecondBackKeyWhileOpen()
	{
		Boot.Start();
		Boot.Load("StageSelect000");

		Escape();
		// The second back key comes while the first dialog is still open, so the count below must
		// stay at 1.
		Escape();
		Boot.Settle();
		Assert.Equal(1, DialogsShown());
		Assert.Equal("他のゲーム", AndroidJavaObject.Calls.Last(c => c.Method == "show").Args[7]);

		AndroidJavaObject.AnswerDialog("negative");
		Assert.False(Application.quitRequested);
		Assert.Empty(Application.openedUrls);

		Escape();
		Boot.Settle();
		Assert.Equal(2, DialogsShown());
		AndroidJavaObject.AnswerDialog("neutral");
		Assert.Equal(new[] { "http://studio.example/more" }, Application.openedUrls);

		Escape();
		Boot.Settle();
		AndroidJavaObject.AnswerDialog("positive");
		Assert.True(Application.quitRequested);
	}
}
