using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle. The UI root has the scale of a 480x800 screen (2/800). The field under it is scaled 0.8 and
/// shifted so that its lanes, x -120 + (line - 1) * 120 as MoveAnimation places them, fall on the item
/// slots of Recover/Resurrection (x -192, -96, 0, 96, 192 of the root, drop below y -205). In field units:
/// each unit's lane object sits at y 22 with the unit resting at -277 (status icon there too) and advancing
/// to 130; enemies come from y 250, can be hit below 186 and breach below -480. The distance marker stands
/// 24 ray cells of 100 above the resting units: one world unit is 500 field units, so an enemy's ray from
/// 0.19 (95) above it meets a unit's head before the two overlap, and a knight's side rays 0.24 away fall
/// on the next lanes. Sprites and colliders are 60 square.
/// Objects the host reaches: player1..player5, the units' status icons (tap: to the field, choose, call back,
/// swap; the units themselves are unit1..unit5), recover and resurrection (OnPress/OnDrag), continueButton,
/// giveUpButton, ResultWindow (tap: count on), closeButton, retryButton.
/// </summary>
public static partial class Scenes
{
	static partial void StageShop(GameSystem game);

	public static void Stage()
	{
		GameObject root = Engine.Create("UI Root");
		root.transform.localScale = Vector3.one * (2f / 800f);
		Camera camera = Engine.Add<Camera>("Camera", root.transform);
		camera.gameObject.AddComponent<UICamera>();
		UICamera.currentCamera = camera;
		Engine.Add<LoadManager>("LoadManager");

		GameObject field = Engine.Create("Field", root.transform);
		field.transform.localScale = Vector3.one * 0.8f;
		field.transform.localPosition = new Vector3(-96, 0, 0);

		GameSystem game = Engine.Create("GameSystem", root.transform).AddComponent<GameSystem>();
		game.distance = Engine.Create("distance", field.transform);
		game.distance.transform.localPosition = new Vector3(0, 22 - 277 + 24 * 100f, 0);
		game.playerTemplates = new List<PlayerBase>
		{
			PlayerTemplate<PlayerBase>(field.transform, game.distance),
			PlayerTemplate<PlayerBonze>(field.transform, game.distance),
			PlayerTemplate<PlayerGunz>(field.transform, game.distance),
			PlayerTemplate<PlayerHolyKnight>(field.transform, game.distance),
			PlayerTemplate<PlayerMagic>(field.transform, game.distance),
			PlayerTemplate<PlayerMissile>(field.transform, game.distance),
		};
		game.enemyTemplate = EnemyTemplate(Engine.Create("enemies", field.transform).transform);
		// No collider: nothing hits the wall, and while it stands the enemies fight.
		game.wall = Engine.Add<Wall>("wall", field.transform);
		game.wall.hitpoint = 1;
		for (int i = 0; i < 20; i++)
		{
			game.damageLabels.Add(Engine.Add<DamageLabelMove>("damage" + i, field.transform));
		}
		for (int i = 0; i < 10; i++)
		{
			EffectAnimation effect = Engine.Add<EffectAnimation>("effect" + i, field.transform);
			effect.gameObject.SetActive(false);
			game.effects.Add(effect);
			Bullet bullet = Engine.Add<Bullet>("bullet" + i, field.transform);
			bullet.gameObject.SetActive(false);
			game.bullets.Add(bullet);
		}

		Engine.Add<Recover>("recover", root.transform).transform.localPosition = new Vector3(-200, 340, 0);
		Engine.Add<Resurrection>("resurrection", root.transform).transform.localPosition = new Vector3(-100, 340, 0);
		StageCountDown(root.transform, game);
		StageContinueWindow(root.transform, game);
		StageResultWindow(root.transform, game);
		Engine.Wire(game);
		game.bossGauge.gameObject.SetActive(false);

		StageShop(game);
	}

	/// <summary>
	/// A lane object with the unit of class T (its collider off while it rests), the "Bullet" sprite
	/// PlayerBase.Init looks for and the status icon, the unit's button, with its face and gauge.
	/// </summary>
	static T PlayerTemplate<T>(Transform field, GameObject distance) where T : PlayerBase
	{
		GameObject lane = Engine.Create(typeof(T).Name, field);
		lane.transform.localPosition = new Vector3(0, 22, 0);
		GameObject status = Engine.Create("status", lane.transform);
		status.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		status.AddComponent<TouchMessage>().sendObjects.Add(new TouchMessage.SendObject());
		GameObject bullet = Engine.Add<UISprite>("Bullet", lane.transform).gameObject;
		bullet.SetActive(false);

		GameObject body = Engine.Create("player", lane.transform);
		UISprite sprite = body.AddComponent<UISprite>();
		sprite.SetDimensions(60, 60);
		BoxCollider collider = body.AddComponent<BoxCollider>();
		collider.size = new Vector3(60, 60, 1);
		collider.enabled = false;
		T player = body.AddComponent<T>();
		player.sprite = sprite;
		player.collider = collider;
		player.status = status;
		player.bullet = bullet;
		player.distance = distance;
		player.icon = Engine.Add<UISprite>("icon", status.transform);
		player.gauge = Engine.Add<UISprite>("gauge", status.transform);
		Engine.Wire(player);
		foreach (Component part in new Component[] { player.AttacRangeSprite, player.AttacRangeSpriteRight, player.AttacRangeSpriteLeft, player.effectSprite })
		{
			part.gameObject.SetActive(false);
		}
		foreach (GameObject mark in new GameObject[] { player.AttackUp, player.CriticalUp, player.DamageCutUp, player.DefenceUp })
		{
			mark.SetActive(false);
		}
		lane.SetActive(false);
		return player;
	}

	/// <summary>An enemy with its collider (off until it enters) and its death breath, both on itself.</summary>
	static EnemyBase EnemyTemplate(Transform enemies)
	{
		GameObject body = Engine.Create("enemy", enemies);
		body.transform.localPosition = new Vector3(0, 250, 0);
		body.AddComponent<UISprite>().SetDimensions(60, 60);
		EnemyBase enemy = body.AddComponent<EnemyBase>();
		enemy.colider = body.AddComponent<BoxCollider>();
		enemy.colider.enabled = false;
		enemy.dedanimation = body.AddComponent<BreathMove>();
		enemy.dedanimation.enabled = false;
		Engine.Wire(enemy);
		body.SetActive(false);
		return enemy;
	}

	/// <summary>3, 2, 1: at 0 the fight starts and the count down hides.</summary>
	static void StageCountDown(Transform root, GameSystem game)
	{
		CountDown countDown = Engine.Create("countDown", root).AddComponent<CountDown>();
		countDown.backSprite = Engine.Add<UISprite>("backSprite", countDown.transform);
		countDown.numberSprite = Engine.Add<UISprite>("numberSprite", countDown.transform);
		countDown.numberStart = 3;
		countDown.sendObjects = new List<CountDown.SendObject>
		{
			new CountDown.SendObject { sendObject = game.gameObject, methodName = "GameStart" },
			new CountDown.SendObject { sendObject = countDown.gameObject, methodName = "End" },
		};
	}

	/// <summary>Continue (a continue point, or a ticket bought with Soul points) or give up.</summary>
	static void StageContinueWindow(Transform root, GameSystem game)
	{
		MessageWindow window = Engine.Add<MessageWindow>("continueWindow", root);
		window.label.text = "Continue?";
		game.continueWindow = window;
		game.continueLabel = Engine.Add<UILabel>("continueLabel", window.transform);
		GameObject continueButton = Engine.Create("continueButton", window.transform);
		Button(continueButton, game.gameObject, "ContinueButton", null);
		Engine.Add<UILabel>("continueText", continueButton.transform).text = "Continue";
		GameObject giveUpButton = Engine.Create("giveUpButton", window.transform);
		Button(giveUpButton, game.gameObject, "GiveUp", null);
		Engine.Add<UILabel>("giveUpText", giveUpButton.transform).text = "Give up";
		game.continueBuyButton = Engine.Add<BuyDiamondButton>("continueBuyButton", window.transform);
		game.continueBuyButton.itemType = BuyDiamondButton.ItemType.ContinueTicket;
		game.continueBuyButton.buyDiamondWindow.gameObject.SetActive(false);
		window.gameObject.SetActive(false);
	}

	/// <summary>
	/// The result: a tap on it moves the count on; the notice windows' close buttons and the retry button
	/// (back to the map) are shown by the code. The stars sit in it: the earned ones bounce in, the last
	/// calls StartNewStarTween, and the new ones fly from their slots to the star target.
	/// </summary>
	static void StageResultWindow(Transform root, GameSystem game)
	{
		ResultWindow result = Engine.Create("ResultWindow", root).AddComponent<ResultWindow>();
		Button(result.gameObject, result.gameObject, "Tap", null);
		result.retryButton = Button(Engine.Create("retryButton", result.transform), game.gameObject, "BackToMap", null);
		result.retryLogo = Engine.Add<UISprite>("retryLogo", result.retryButton.transform);
		result.retryLogo.spriteName = "retry";
		Engine.Wire(result);
		result.getNewCharactoreWindow.label.text = "New job!";
		result.getDiamondWindow.label.text = "Soul +1";
		Button(Engine.Create("closeButton", result.getNewCharactoreWindow.transform), result.gameObject, "CloseWindow", null);
		Button(Engine.Create("closeButton", result.getDiamondWindow.transform), result.gameObject, "CloseDiamondWindow", null);
		foreach (Component part in new Component[] { result.window, result.retryButton, result.getNewCharactoreWindow, result.getDiamondWindow,
			result.player1Max, result.player2Max, result.player3Max, result.player4Max, result.player5Max,
			result.player1LevelUp.sprite, result.player2LevelUp.sprite, result.player3LevelUp.sprite, result.player4LevelUp.sprite, result.player5LevelUp.sprite })
		{
			part.gameObject.SetActive(false);
		}
		result.Filter.SetActive(false);
		result.fingerAnimation.SetActive(false);
		game.resultWindow = result;

		StarManager stars = Engine.Create("StarManager", result.transform).AddComponent<StarManager>();
		stars.transform.localPosition = new Vector3(0, 200, 0);
		GameObject target = Engine.Create("starTarget", result.transform);
		target.transform.localPosition = new Vector3(0, 300, 0);
		stars.starBase = StarTemplate("starBase", stars, target, stars.gameObject, "StartNewStarTween");
		stars.newStarBase = StarTemplate("newStarBase", stars, target, result.gameObject, string.Empty);
		stars.newStarBase.gameObject.SetActive(false);
		stars.starFrame = Engine.Create("starFrame", stars.transform);
		stars.starFrameBase = Engine.Add<UISprite>("starFrameBase", stars.starFrame.transform);
		stars.starFrameBase.transform.localPosition = stars.starBase.transform.localPosition;
		game.starManager = stars;
		result.gameObject.SetActive(false);
	}

	static StarBase StarTemplate(string name, StarManager stars, GameObject moveTarget, GameObject onCompleteTarget, string onComplete)
	{
		StarBase star = Engine.Create(name, stars.transform).AddComponent<StarBase>();
		star.transform.localPosition = new Vector3(-100, 0, 0);
		star.starManager = stars;
		star.moveTarget = moveTarget;
		star.onCompleteTarget = onCompleteTarget;
		star.onComplete = onComplete;
		star.star = Engine.Add<UISprite>("star", star.transform);
		star.star.spriteName = "star";
		star.scaleObject = star.star.gameObject;
		star.rotateObject = star.star.gameObject;
		Engine.Wire(star);
		star.heartParticle.gameObject.SetActive(false);
		return star;
	}
}
