/*
 * Builds the title scene's objects. It creates a user database object and a master database
 * object, each with a SimpleSQLManager on its imported file and an ORM access pointed at that same
 * file and manager. SaveData and MainManager sit under the user database object, with SaveData
 * holding both accesses, and TitleMainManager then fills MainManager with its sounds and dialogs.
 * The start and more buttons route taps through TouchMessage to the fade's scene object and to
 * TitleManager.
 */
using System;
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

/// <summary>
/// The title: the two databases (kept across scenes by DBManagerBasic/ORMAccess), SaveData and MainManager
/// under the kept user database object, Utility, the fade with its scene manager, and TitleManager's
/// start and more buttons.
/// </summary>
public static partial class Scenes
{
	public static void Title()
	{
		GameObject user = Engine.Create("DBManagerBasic");
		user.AddComponent<DBManagerBasic>();
		SimpleSQLManager userSql = user.AddComponent<SimpleSQLManager>();
		userSql.databaseFile = AssetImport.Database("UserDatabase");
		ORMAccess access = user.AddComponent<ORMAccess>();
		// The access and the manager name one database file, and the access goes through this
		// manager.
		access.database = userSql.databaseFile;
		access.dbManager = userSql;

		GameObject master = Engine.Create("DBManagerBasicMst");
		master.AddComponent<DBManagerBasicMst>();
		SimpleSQLManager masterSql = master.AddComponent<SimpleSQLManager>();
		masterSql.databaseFile = AssetImport.Database("MasterDatabase");
		ORMAccessMst accessMst = master.AddComponent<ORMAccessMst>();
		accessMst.database = masterSql.databaseFile;
		accessMst.dbManager = masterSql;

		// These are children of the user database object, so destroying or keeping that object
		// acts on them too.
		SaveData save = Engine.Create("SaveData", user.transform).AddComponent<SaveData>();
		MainManager main = Engine.Create("MainManager", user.transform).AddComponent<MainManager>();
		save.oRMAccess = access;
		save.oRMAccessMst = accessMst;
		TitleMainManager(main);

		Engine.Add<Utility>("Utility");
		LoadManager fade = Engine.Add<LoadManager>("LoadManager");

		// Start loads the mode select behind the fade; More opens the ad list's address.
		GameObject title = Engine.Create("TitleManager");
		title.AddComponent<TitleManager>();
		// The five-argument MapButton puts "ModeSelect" in the first send's stringParam, so a tap
		// calls Load with that scene name.
		MapButton("startButton", title.transform, fade.scene.gameObject, "Load", "ModeSelect");
		MapButton("moreButton", title.transform, title, "OpenMore");
	}

	/// <summary>MainManager's sounds, its information dialog (OK and Cancel buttons), the Tapjoy message (OK button) and its receiver.</summary>
	static void TitleMainManager(MainManager main)
	{
		// Enum.GetNames returns the names in enum value order, so each list gets one AudioSource
		// per member, named after it, in that order. bgmList and soundList must already exist
		// before this runs.
		foreach (string name in Enum.GetNames(typeof(MainManager.BgmType)))
		{
			main.bgmList.Add(Engine.Add<AudioSource>(name, main.transform));
		}
		foreach (string name in Enum.GetNames(typeof(MainManager.SoundType)))
		{
			main.soundList.Add(Engine.Add<AudioSource>(name, main.transform));
		}

		MessageWindow dialog = Engine.Add<MessageWindow>("informationDialog", main.transform);
		main.informationDialog = dialog;
		main.informationDialogTitle = Engine.Add<UILabel>("informationDialogTitle", dialog.transform);
		main.informationDialogPositiveObject = Engine.Create("informationDialogPositive", dialog.transform);
		// The positive button at x -120 and the negative one at x 120 sit side by side, 100 below
		// the dialog's centre.
		main.informationDialogPositiveObject.transform.localPosition = new Vector3(-120, -100, 0);
		main.informationDialogPositiveLabel = Engine.Add<UILabel>("informationDialogPositiveLabel", main.informationDialogPositiveObject.transform);
		// Each Button call adds its own TouchMessage, so the positive object carries two, kept
		// apart in positiveMessage and positiveMessageVerCheck.
		main.positiveMessage = Button(main.informationDialogPositiveObject, main.gameObject, "InformationDialogPositive", dialog.gameObject);
		main.positiveMessageVerCheck = Button(main.informationDialogPositiveObject, main.gameObject, "InformationDialogPositive", dialog.gameObject);
		main.informationDialogNegativeObject = Engine.Create("informationDialogNegative", dialog.transform);
		main.informationDialogNegativeObject.transform.localPosition = new Vector3(120, -100, 0);
		main.informationDialogNegativeLabel = Engine.Add<UILabel>("informationDialogNegativeLabel", main.informationDialogNegativeObject.transform);
		Button(main.informationDialogNegativeObject, main.gameObject, "InformationDialogNegative", dialog.gameObject);
		// The dialog is deactivated only after all its children are built, so it starts closed
		// with its buttons inside it.
		dialog.gameObject.SetActive(false);

		main.tapJoyMessageObject = Engine.Create("tapJoyMessageObject", main.transform);
		main.tapJoyMessageWindow = Engine.Add<MessageWindow>("tapJoyMessageWindow", main.tapJoyMessageObject.transform);
		// The title label hangs on the outer object rather than on the window, and hides with it.
		main.tapJoyMessageWindowTitle = Engine.Add<UILabel>("tapJoyMessageWindowTitle", main.tapJoyMessageObject.transform);
		Button(Engine.Create("tapJoyMessageButton", main.tapJoyMessageWindow.transform), main.gameObject, "FinishTapJoyMessage", main.tapJoyMessageWindow.gameObject);
		main.tapJoyMessageObject.SetActive(false);
		Engine.Add<TapJoyReceiver>("TapJoyReceiver", main.transform);
		Engine.Wire(main);
	}

	/// <summary>A button that sends method to target, then Close to the window.</summary>
	static TouchMessage Button(GameObject button, GameObject target, string method, GameObject window)
	{
		// The list is replaced rather than added to, so it holds just these two sends: the
		// target's method first, then Close.
		TouchMessage touch = button.AddComponent<TouchMessage>();
		touch.sendObjects = new List<TouchMessage.SendObject>
		{
			new TouchMessage.SendObject { sendObject = target, methodName = method },
			new TouchMessage.SendObject { sendObject = window, methodName = "Close" },
		};
		return touch;
	}
}
