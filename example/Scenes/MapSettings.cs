using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map's settings (sound, notifications, name display, languages, privacy link), the name window and the
/// takeover code behind the settings button, and the login bonus panel (ten days, two rows of five).
/// </summary>
public static partial class Scenes
{
	static partial void MapSettings(StageSelectManager map)
	{
		MapSettingWindow(map.transform);
		MapLoginBonus(map.loginBonusWindow);
	}

	static void MapSettingWindow(Transform root)
	{
		// Everything of the settings hangs under this object, which sits under the map's root.
		Setting setting = Engine.Create("Setting", root).AddComponent<Setting>();
		setting.window = Engine.Add<MessageWindow>("settingWindow", setting.transform);
		Transform window = setting.window.transform;
		setting.settingLogo = Engine.Add<UISprite>("settingLogo", window);
		setting.settingLogo.spriteName = "tx_setting";

		setting.BGMCheckSprite = SettingCheck("BGMButton", window, setting, "BGMToggleMute");
		setting.SECheckSprite = SettingCheck("SEButton", window, setting, "SEToggleMute");
		setting.NotificationCheckSprite = SettingCheck("NotificationButton", window, setting, "ToggleNotification");
		setting.nameDispCheckSprite = SettingCheck("NameDispButton", window, setting, "ToggleNameDisp");
		setting.LanguageJpCheckSprite = SettingCheck("LanguageJpButton", window, setting, "SetJpLanguage");
		setting.LanguageEnCheckSprite = SettingCheck("LanguageEnButton", window, setting, "SetEnLanguage");
		setting.ButtonLanguageJpCheckSprite = SettingCheck("ButtonLanguageJpButton", window, setting, "SetJpButtonLanguage");
		setting.ButtonLanguageEnCheckSprite = SettingCheck("ButtonLanguageEnButton", window, setting, "SetEnButtonLanguage");
		GameObject nameButton = MapButton("NameInputButton", window, setting.gameObject, "OpenNameInputWindow");
		setting.nameInputButtonLabel = Engine.Add<UILabel>("nameInputButtonLabel", nameButton.transform);
		MapButton("PrivacyPolicyButton", window, setting.gameObject, "OpenPlivacyPolicy");
		MapButton("settingCloseButton", window, setting.gameObject, "Close");

		// The name window goes under root, not under the settings window, so it can be shown while
		// the settings window is inactive.
		setting.nameInputWindow = NameWindow("NameInputWindow", root, false);
		// The takeover sits inside the settings window and is hidden along with it.
		DeviceChangeCode change = MapDeviceChangeCode(window);
		setting.deviceChangeCodeTitleLabel = Engine.Add<UILabel>("deviceChangeCodeTitleLabel", change.transform);
		setting.deviceChangeCodeDesLabel = Engine.Add<UILabel>("deviceChangeCodeDesLabel", change.transform);
		// Wire runs once every field is set and before the deactivation below, which reads
		// setting.Filter, a field none of the lines above assign.
		Engine.Wire(setting);
		setting.window.gameObject.SetActive(false);
		setting.Filter.SetActive(false);

		// The settings button goes under root, outside the window it opens, so it stays visible
		// while that window is inactive.
		MapButton("settingButton", root, setting.gameObject, "Open").AddComponent<UISprite>().spriteName = "menu";
	}

	/// <summary>A settings button with its check sprite.</summary>
	static UISprite SettingCheck(string name, Transform window, Setting setting, string method)
	{
		// The check is named after the button without "Button": "BGMButton" gives "BGMCheck".
		// Every caller passes a name that ends in "Button"; a name shorter than six characters
		// would throw.
		UISprite check = Engine.Add<UISprite>(name.Substring(0, name.Length - "Button".Length) + "Check", MapButton(name, window, setting.gameObject, method).transform);
		check.spriteName = "check";
		return check;
	}

	/// <summary>
	/// The name window (also the Cage's): the input, the title, OK and close. OK sends SaveUserName, which
	/// closes the window itself once the name is taken.
	/// </summary>
	static NameInputWindow NameWindow(string name, Transform parent, bool cat)
	{
		NameInputWindow names = Engine.Create(name, parent).AddComponent<NameInputWindow>();
		names.catNameFlag = cat;
		// The parts are named from the window's name: "NameInputWindow" gives "NameWindow",
		// "NameTitle", "NameOkButton" and "NameCloseButton".
		names.window = Engine.Add<MessageWindow>(name.Replace("InputWindow", "Window"), names.transform);
		names.inputName = Engine.Add<UIInput>(cat ? "CatNameInput" : "NameInput", names.window.transform);
		names.titleText = Engine.Add<UILabel>(name.Replace("InputWindow", "Title"), names.window.transform);
		// OK goes to the NameInputWindow component, while Close goes straight to the
		// MessageWindow.
		MapButton(name.Replace("InputWindow", "OkButton"), names.window.transform, names.gameObject, "SaveUserName");
		MapButton(name.Replace("InputWindow", "CloseButton"), names.window.transform, names.window.gameObject, "Close");
		names.window.gameObject.SetActive(false);
		return names;
	}

	/// <summary>
	/// The takeover: issuing (code window) and redeeming (change window with its two inputs), and the error window.
	/// </summary>
	static DeviceChangeCode MapDeviceChangeCode(Transform window)
	{
		DeviceChangeCode change = Engine.Create("DeviceChangeCode", window).AddComponent<DeviceChangeCode>();
		GameObject target = change.gameObject;
		MapButton("DeviceLoadChangeCodeButton", change.transform, target, "DeviceLoadChangeCode").AddComponent<UISprite>().spriteName = "tx_take_over";
		MapButton("OpenChangeWindowButton", change.transform, target, "OpenChangeWindow");

		change.codeWindow = Engine.Add<MessageWindow>("codeWindow", change.transform);
		change.changeCodeLabel = Engine.Add<UILabel>("changeCodeLabel", change.codeWindow.transform);
		change.invitationCodeLabel = Engine.Add<UILabel>("invitationCodeLabel", change.codeWindow.transform);
		change.expirationDateLabel = Engine.Add<UILabel>("expirationDateLabel", change.codeWindow.transform);
		change.expirationDateDesLabel = Engine.Add<UILabel>("expirationDateDesLabel", change.codeWindow.transform);
		MapButton("codeCloseButton", change.codeWindow.transform, change.codeWindow.gameObject, "Close");

		change.changeWindow = Engine.Add<MessageWindow>("changeWindow", change.transform);
		Transform changeWindow = change.changeWindow.transform;
		change.uiInputChangeCode = Engine.Add<UIInput>("ChangeCodeInput", changeWindow);
		change.uiInputInvitationCode = Engine.Add<UIInput>("InvitationCodeInput", changeWindow);
		change.exampleChangeLabel = Engine.Add<UILabel>("exampleChangeLabel", changeWindow);
		change.exampleInvitationLabel = Engine.Add<UILabel>("exampleInvitationLabel", changeWindow);
		// The two sends below are appended after SetoldChangeCode, so in list order both codes are
		// set before DeviceExecuteDeviceChange. The button MapButton returns must carry a
		// TouchMessage.
		TouchMessage execute = MapButton("DeviceChangeButton", changeWindow, target, "SetoldChangeCode").GetComponent<TouchMessage>();
		execute.sendObjects.Add(new TouchMessage.SendObject { sendObject = target, methodName = "SetOldInvitationCode" });
		execute.sendObjects.Add(new TouchMessage.SendObject { sendObject = target, methodName = "DeviceExecuteDeviceChange" });
		MapButton("changeCloseButton", changeWindow, change.changeWindow.gameObject, "Close");

		// Each list holds one label per window, with the same name in both: the code window's
		// first, the change window's second.
		change.changeDesLabelList = new List<UILabel> { Engine.Add<UILabel>("changeDesLabel", change.codeWindow.transform), Engine.Add<UILabel>("changeDesLabel", changeWindow) };
		change.invitaionDesLabelList = new List<UILabel> { Engine.Add<UILabel>("invitaionDesLabel", change.codeWindow.transform), Engine.Add<UILabel>("invitaionDesLabel", changeWindow) };

		change.errorWindow = Engine.Add<MessageWindow>("errorWindow", change.transform);
		change.errorLabel = Engine.Add<UILabel>("errorLabel", change.errorWindow.transform);
		MapButton("errorCloseButton", change.errorWindow.transform, change.errorWindow.gameObject, "Close");
		// All three takeover windows start closed.
		change.codeWindow.gameObject.SetActive(false);
		change.changeWindow.gameObject.SetActive(false);
		change.errorWindow.gameObject.SetActive(false);
		return change;
	}

	/// <summary>
	/// The login bonus: the panel with its logo and window, the day template copied into the grid, the items of the
	/// ten days and the icon size of each item. Close hides the window, then the panel.
	/// </summary>
	static void MapLoginBonus(LoginBonus bonus)
	{
		Transform panel = bonus.loginBonusPanel.transform;
		// These objects belong to the LoginBonus already; moving them under the panel and its
		// window hides them along with the panel.
		bonus.messageWindow.name = "loginBonusMessageWindow";
		bonus.messageWindow.transform.parent = panel;
		bonus.loginBonusLogo.transform.parent = panel;
		bonus.loginBonusLogo.spriteName = "logo_1";
		Transform window = bonus.messageWindow.transform;
		bonus.totalLabel.transform.parent = window;
		bonus.continueLabel.transform.parent = window;
		bonus.itemLabel.transform.parent = window;
		bonus.bonusParticle.transform.parent = window;
		bonus.bonusBase.transform.parent = window;
		// The day template sits 60 below the window's center.
		bonus.bonusBase.transform.localPosition = new Vector3(0, -60, 0);
		bonus.bonusBase.icon.gameObject.AddComponent<BreathMove>();
		bonus.bonusBase.frame.spriteName = "login_bonus_frame_1";
		bonus.bonusBase.check.spriteName = "check";
		bonus.bonusBase.filter.spriteName = "login_bonus_filter";
		// offsetPos is the step between days. With bonusTotalY 2, the ten items fill two rows of
		// five.
		bonus.offsetPos = new Vector3(90, 110, 0);
		bonus.bonusTotalY = 2;
		// One item per day, in day order; ten entries for ten days.
		bonus.items = new List<LoginBonus.Items>
		{
			LoginBonus.Items.Heart, LoginBonus.Items.Coin1, LoginBonus.Items.Continue, LoginBonus.Items.Diamond1, LoginBonus.Items.Recover,
			LoginBonus.Items.Coin2, LoginBonus.Items.Rivival, LoginBonus.Items.Heart, LoginBonus.Items.Coin2, LoginBonus.Items.Diamond2,
		};
		bonus.spriteScls = new List<Vector2>();
		// One 64×64 size for each Items value from 0 through Coin2, so the count is (int)Coin2 +
		// 1.
		for (int i = 0; i <= (int)LoginBonus.Items.Coin2; i++)
		{
			bonus.spriteScls.Add(new Vector2(64, 64));
		}
		// Lower-case "close" first, then FinishClose: the window is hidden before the panel.
		TouchMessage close = MapButton("loginBonusCloseButton", window, bonus.gameObject, "close").GetComponent<TouchMessage>();
		close.sendObjects.Add(new TouchMessage.SendObject { sendObject = bonus.gameObject, methodName = "FinishClose" });
		// The whole panel starts hidden, with the particle and the filter off.
		bonus.messageWindow.gameObject.SetActive(false);
		bonus.bonusParticle.SetActive(false);
		bonus.loginBonusPanel.SetActive(false);
		bonus.dispFilter.SetActive(false);
	}
}
