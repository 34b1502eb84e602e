/*
 * Drives the settings window from the stage select and checks that each toggle acts and persists.
 * Toggles are tapped and then read back through SaveData and the Setting component, some of them
 * after Boot.Restart to show they were saved. The name window is checked both in the settings and
 * at its first showing in the Cage scene, where a name is saved locally and sent to the server.
 * Cat names use a second name window in the Cage scene.
 */
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static SaveData.Data Data { get { return SaveData.instance.data; } }

	/// <summary>
	/// Looked up on every access, so it always belongs to the scene loaded at that moment.
	/// </summary>
	static Setting Setting { get { return Engine.Find("Setting").GetComponent<Setting>(); } }

	[Fact]
	public void SoundNotificationsAndNameDisplayStayOffAfterARestart()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		Boot.Tap("settingButton");
		Boot.Tap("SEButton");
		Boot.Tap("BGMButton");
		Boot.Tap("NotificationButton");
		Boot.Tap("NameDispButton");
		Assert.False(MainManager.instance.bgm.isPlaying);
		Boot.Tap("PrivacyPolicyButton");
		// The privacy button opens exactly one URL.
		Assert.Equal("http://studio.example/policy.html", Application.openedUrls.Single());

		Engine.Pause(true);
		Boot.Restart();
		// After the restart both mute flags and the notification flag read true, while name
		// display reads false, and none of the four check sprites is shown.
		Assert.True(Data.muteFlagBGM && Data.muteFlagSE && Data.notificationFlag);
		Assert.False(Setting.SettingNameDispFlag);
		Boot.Load("StageSelect000");
		Assert.False(MainManager.instance.bgm.isPlaying);
		Assert.False(Setting.BGMCheckSprite.gameObject.activeSelf || Setting.SECheckSprite.gameObject.activeSelf
			|| Setting.NotificationCheckSprite.gameObject.activeSelf || Setting.nameDispCheckSprite.gameObject.activeSelf);

		Boot.Tap("settingButton");
		// Tapping BGM again restarts the music and shows its check, so the saved state
		// round-trips.
		Boot.Tap("BGMButton");
		Assert.True(MainManager.instance.bgm.isPlaying && Setting.BGMCheckSprite.gameObject.activeSelf);
	}

	[Fact]
	public void EnglishSwitchesTheTextSpritesAndTheButtonSpritesEachOnTheirOwn()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		UISprite logo = Setting.settingLogo;
		UISprite button = Engine.Find("settingButton").GetComponent<UISprite>();
		Assert.Equal(new[] { "tx_setting_jp", "menu_jp" }, new[] { logo.spriteName, button.spriteName });

		Boot.Tap("settingButton");
		Boot.Tap("LanguageEnButton");
		// The language buttons change only the text sprites, such as the logo, along with labels
		// like the name button's.
		Assert.Equal(new[] { "tx_setting", "menu_jp" }, new[] { logo.spriteName, button.spriteName });
		Assert.Equal("Change", Setting.nameInputButtonLabel.text);
		Assert.True(Setting.LanguageEnCheckSprite.gameObject.activeSelf && !Setting.LanguageJpCheckSprite.gameObject.activeSelf);

		// The button-language choice changes only the button sprites, and switching the text back
		// to Japanese leaves the buttons in English.
		Boot.Tap("ButtonLanguageEnButton");
		Assert.Equal(new[] { "tx_setting", "menu" }, new[] { logo.spriteName, button.spriteName });
		Boot.Tap("LanguageJpButton");
		Assert.Equal(new[] { "tx_setting_jp", "menu" }, new[] { logo.spriteName, button.spriteName });
	}

	[Fact]
	public void ANewSaveAsksForTheNameOnceInTheCageAndRefusesAnEmptyOne()
	{
		Boot.Start();
		Boot.Load("Cage");
		NameInputWindow names = Engine.Find("NameInputWindow").GetComponent<NameInputWindow>();
		Assert.True(names.window.openFlag);

		// With an empty input, OK leaves the window open.
		Boot.Tap("NameOkButton");
		Assert.True(names.window.openFlag);
		names.inputName.SendMessage("OnInput", "Tama");
		Boot.Tap("NameOkButton");
		// Settle waits for the name to reach the server before the server state is read.
		Boot.Settle();

		Assert.False(names.window.openFlag);
		Assert.Equal("Tama", Data.userName);
		lock (Boot.Server.State.Sync) Assert.Equal("Tama", Boot.Server.State.Players[Global.deviceId].Name);
		// Once a name is saved, loading the Cage again does not open the window.
		Boot.Load("Cage");
		Assert.False(Engine.Find("NameInputWindow").GetComponent<NameInputWindow>().window.openFlag);
	}

	[Fact]
	public void TheSettingsRenameThePlayerAndTheCageRenamesACat()
	{
		Boot.Start();
		Data.userName = "Tama";
		Boot.Load("StageSelect000");
		Boot.Tap("settingButton");
		Boot.Tap("NameInputButton");
		NameInputWindow names = Setting.nameInputWindow;
		Assert.Equal("Tama", names.inputName.text);
		// The input is prefilled with the four letters of the current name, so four backspaces
		// clear it before the new name is typed.
		names.inputName.SendMessage("OnInput", "\b\b\b\bKuro");
		Boot.Tap("NameOkButton");
		Boot.Settle();
		Assert.Equal("Kuro", Data.userName);
		lock (Boot.Server.State.Sync) Assert.Equal("Kuro", Boot.Server.State.Players[Global.deviceId].Name);

		// Cat 3 is stored in cage 1 so the cage scene has a cat to rename.
		SaveData.instance.oRMAccess.InsertDataCat(3, ORMAccess.UseFlagType.Cage1);
		Boot.Load("Cage");
		NameInputWindow cat = Engine.Find("CatNameInputWindow").GetComponent<NameInputWindow>();
		cat.OpenCatName("", 3);
		cat.inputName.SendMessage("OnInput", "Mike");
		Boot.Tap("CatNameOkButton");
		// The cat's name is saved on its item row, and the player name set above is unchanged.
		Assert.Equal("Mike", SaveData.instance.oRMAccess.GetDataItem(ORMAccess.CategoryType.Cat).Single(i => i.item_id == 3).name);
		Assert.Equal("Kuro", Data.userName);
	}

	[Fact]
	public void TheSoundEffectsButtonLeavesTheMusicAsTheMusicButtonSetIt()
	{
		Boot.Start();
		Boot.Load("StageSelect000");
		Boot.Tap("settingButton");

		Boot.Tap("SEButton");
		// Muting sound effects leaves the music playing.
		Assert.True(Data.muteFlagSE && MainManager.instance.bgm.isPlaying);
		Boot.Tap("BGMButton");
		Boot.Tap("SEButton");
		// With the music turned off, unmuting sound effects does not start it again.
		Assert.False(Data.muteFlagSE || MainManager.instance.bgm.isPlaying);
	}
}
