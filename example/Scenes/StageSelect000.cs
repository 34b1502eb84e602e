using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage map: StageSelectManager with its deck, ten stage icon templates (copied by the manager
/// for each row of ten stages), the bonus icons 1000 to 1006, the world and mode switches, the help
/// manager's pointing finger and the ready window. The other windows come through the hooks.
/// </summary>
public static partial class Scenes
{
	static partial void MapShop(StageSelectManager map);

	static partial void MapSettings(StageSelectManager map);

	static partial void MapShare(StageSelectManager map);

	public static void StageSelect000()
	{
		GameObject root = Engine.Create("StageSelectManager");
		StageSelectManager map = root.AddComponent<StageSelectManager>();

		// The map: drag camera over a 480 x 4200 background, icons in rows of ten, 400 apart.
		map.dragCamera = Engine.Add<UIDraggableCamera>("dragCamera", root.transform);
		map.background = Engine.Add<UISprite>("background", root.transform);
		map.background.transform.localScale = new Vector3(480, 4200, 1);
		GameObject stageMap = Engine.Create("stageMap", root.transform);
		map.copyOffsetY = 400;
		map.stageIcons = new List<StageIcon>();
		map.stageIconsAll = new List<StageIcon>();
		for (int i = 0; i < 10; i++)
		{
			GameObject template = Engine.Create("stageIcon" + i, stageMap.transform);
			template.transform.localPosition = new Vector3(i % 2 == 0 ? -100 : 100, -600 + 40 * i, 0);
			template.AddComponent<BoxCollider>();
			template.AddComponent<TouchMessage>();
			StageIcon icon = template.AddComponent<StageIcon>();
			icon.sprite = template.AddComponent<UISprite>();
			Engine.Wire(icon);
			map.stageIcons.Add(icon);
		}
		for (int stage = 1000; stage <= 1006; stage++)
		{
			GameObject bonusObject = Engine.Create(stage.ToString(), stageMap.transform);
			bonusObject.transform.localPosition = new Vector3(180, -580 + 120 * (stage - 1000), 0);
			bonusObject.AddComponent<BoxCollider>();
			bonusObject.AddComponent<TouchMessage>();
			BonusStageIcon bonus = bonusObject.AddComponent<BonusStageIcon>();
			bonus.sprite = bonusObject.AddComponent<UISprite>();
			bonus.sprite.spriteName = "bonus";
			Engine.Wire(bonus);
			bonus.newsprite.spriteName = "new";
			// Hidden; Init shows it while the stage is new.
			bonus.newsprite.gameObject.SetActive(false);
		}
		TouchMove touchMove = root.AddComponent<TouchMove>();
		touchMove.move = map.dragCamera.gameObject;
		touchMove.scale = stageMap;
		touchMove.background = map.background.gameObject;

		// The ranking button marks the way back to the map, then loads the ranking behind the fade.
		LoadManager fade = Engine.Add<LoadManager>("LoadManager");
		MapButton("rankingButton", root.transform, root, "SetRankingToStage").GetComponent<TouchMessage>().sendObjects.Add(
			new TouchMessage.SendObject { sendObject = fade.scene.gameObject, methodName = "Load", stringParam = "Ranking" });
		MapButton("formationButton", root.transform, fade.scene.gameObject, "Load", "Formation");
		map.nextWorldButton = MapButton("nextWorldButton", root.transform, root, "SetNextWorld");
		map.prevWorldButton = MapButton("prevWorldButton", root.transform, root, "SetPrevWorld");
		map.normalLogo = MapButton("normalLogo", root.transform, root, "SetDifficultWorld").AddComponent<UISprite>();
		map.normalLogo.spriteName = "logo_normal";
		map.extraLogo = MapButton("extraLogo", root.transform, root, "SetDifficultWorld").AddComponent<UISprite>();
		map.extraLogo.spriteName = "logo_extra";

		// Deck slots start black and empty; InitChara paints the deck's units.
		UISprite[] deck = new UISprite[5];
		UISprite[] ranks = new UISprite[5];
		DeckSlots(root.transform, deck, ranks);
		map.DeckChara1 = deck[0]; map.DeckChara2 = deck[1]; map.DeckChara3 = deck[2]; map.DeckChara4 = deck[3]; map.DeckChara5 = deck[4];
		map.DeckChara1Rank = ranks[0]; map.DeckChara2Rank = ranks[1]; map.DeckChara3Rank = ranks[2]; map.DeckChara4Rank = ranks[3]; map.DeckChara5Rank = ranks[4];

		// The lives and the time to the next one.
		map.restLifeText = Engine.Add<UILabel>("restLifeText", root.transform);
		map.timerLabel = Engine.Add<UILabel>("timerLabel", root.transform);

		MapHelp(map, root);
		MapReadyWindow(map, root);

		map.unlockWindow = Engine.Add<MessageWindow>("unlockWindow", root.transform);
		Engine.Add<UISprite>("UnlockItemSprite", map.unlockWindow.transform);
		Engine.Add<UILabel>("UnlockItemName", map.unlockWindow.transform);
		Engine.Add<UILabel>("UnlockPowerText", map.unlockWindow.transform);
		MapButton("unlockCloseButton", map.unlockWindow.transform, map.unlockWindow.gameObject, "Close");
		map.unlockWindow.gameObject.SetActive(false);

		Engine.Wire(map);
		map.NewObject.AddComponent<UISprite>().spriteName = "new";
		map.animeFilter.SetActive(false);
		map.shopWindow.gameObject.SetActive(false);
		map.diamondShopWindow.gameObject.SetActive(false);
		map.loginBonusWindow.gameObject.SetActive(false);

		MapShop(map);
		MapSettings(map);
		MapShare(map);
	}

	/// <summary>The ready window: stage data, Easy/Normal/Hard for a stage, one play button for a special stage.</summary>
	static void MapReadyWindow(StageSelectManager map, GameObject root)
	{
		map.readyWindow = Engine.Add<MessageWindow>("readyWindow", root.transform);
		Transform ready = map.readyWindow.transform;
		map.stageNumLabel = Engine.Add<UILabel>("stageNumLabel", ready);
		map.enemyNumLabel = Engine.Add<UILabel>("enemyNumLabel", ready);
		map.recovaryNumLabel = Engine.Add<UILabel>("recovaryNumLabel", ready);
		map.revivalNumLabel = Engine.Add<UILabel>("revivalNumLabel", ready);
		map.playstageData = Engine.Create("playstageData", ready);
		map.stageDataLabel = Engine.Add<UILabel>("stageDataLabel", map.playstageData.transform);

		map.playButtonNormal = Engine.Create("playButtonNormal", ready);
		map.playEasy = MapDifficult("playEasy", map.playButtonNormal.transform, root, "PlayEasy");
		map.playNormal = MapDifficult("playNormal", map.playButtonNormal.transform, root, "PlayNormal");
		map.playHard = MapDifficult("playHard", map.playButtonNormal.transform, root, "PlayHard");
		// Easy is never filtered; the code only turns the other two filters on and off.
		map.playEasy.fillter.gameObject.SetActive(false);

		map.playButton = MapButton("playButton", ready, root, "Play");
		map.playButtonLogo = Engine.Create("playButtonLogo", map.playButton.transform);
		map.playButtonLogo.AddComponent<UISprite>().spriteName = "logo_play";
		map.openTime = Engine.Add<UILabel>("openTime", map.playButton.transform);
		map.playLock = Engine.Create("playLock", map.playButton.transform);

		map.heart = Engine.Add<Heart>("heart", ready);
		map.lifePointBuyButton = Engine.Add<BuyDiamondButton>("lifePointBuyButton", ready);
		map.lifePointBuyButton.itemType = BuyDiamondButton.ItemType.LifeUp;
		map.lifePointBuyButton.buyDiamondWindow.gameObject.SetActive(false);
		map.treasureWindow = Engine.Create("treasureWindow", ready);
		map.treasureWindow.SetActive(false);
		MapButton("readyCloseButton", ready, map.readyWindow.gameObject, "Close");
		map.readyWindow.gameObject.SetActive(false);
	}

	/// <summary>The help manager, with the tutorial's pointing finger.</summary>
	static void MapHelp(StageSelectManager map, GameObject root)
	{
		map.helpManager = Engine.Add<HelpManager>("helpManager", root.transform);
		Engine.Add<FingerAnimation>("finger", map.helpManager.transform).finger.spriteName = "finger_1";
	}

	static DifficultButton MapDifficult(string name, Transform parent, GameObject target, string method)
	{
		DifficultButton button = MapButton(name, parent, target, method).AddComponent<DifficultButton>();
		button.colider = button.GetComponent<BoxCollider>();
		button.icon = button.gameObject.AddComponent<UISprite>();
		Engine.Wire(button);
		button.fillter.spriteName = "white";
		return button;
	}

	/// <summary>Five deck slots with their ranks, black until a unit is put in (the formation screen's Enter reads the colour).</summary>
	static void DeckSlots(Transform parent, UISprite[] deck, UISprite[] ranks)
	{
		for (int i = 0; i < 5; i++)
		{
			deck[i] = Engine.Add<UISprite>("DeckChara" + (i + 1), parent);
			deck[i].transform.localPosition = new Vector3(-160 + 80 * i, 340, 0);
			deck[i].spriteName = "white";
			deck[i].color = Color.black;
			ranks[i] = Engine.Add<UISprite>("DeckChara" + (i + 1) + "Rank", deck[i].transform);
		}
	}

	/// <summary>A tappable object (collider and TouchMessage) that sends method to target.</summary>
	static GameObject MapButton(string name, Transform parent, GameObject target, string method)
	{
		GameObject button = Engine.Create(name, parent);
		button.AddComponent<BoxCollider>();
		TouchMessage touch = button.AddComponent<TouchMessage>();
		touch.sendObjects.Add(new TouchMessage.SendObject { sendObject = target, methodName = method });
		return button;
	}

	/// <summary>A button whose message carries a string, as TouchMessage sends its stringParam.</summary>
	static GameObject MapButton(string name, Transform parent, GameObject target, string method, string param)
	{
		GameObject button = MapButton(name, parent, target, method);
		button.GetComponent<TouchMessage>().sendObjects[0].stringParam = param;
		return button;
	}
}
