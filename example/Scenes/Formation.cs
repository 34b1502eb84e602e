using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The formation screen: FormationManagera with the five deck slots, five unit icon templates (one
/// row; the manager copies a row for each five owned units), Enter and the error window.
/// </summary>
public static partial class Scenes
{
	public static void Formation()
	{
		GameObject root = Engine.Create("FormationManagera");
		FormationManagera formation = root.AddComponent<FormationManagera>();

		UISprite[] deck = new UISprite[5];
		UISprite[] ranks = new UISprite[5];
		DeckSlots(root.transform, deck, ranks);
		// deck[i] goes to DeckChara(i+1): slot order is index order.
		formation.DeckChara1 = deck[0]; formation.DeckChara2 = deck[1]; formation.DeckChara3 = deck[2]; formation.DeckChara4 = deck[3]; formation.DeckChara5 = deck[4];
		formation.DeckChara1Rank = ranks[0]; formation.DeckChara2Rank = ranks[1]; formation.DeckChara3Rank = ranks[2]; formation.DeckChara4Rank = ranks[3]; formation.DeckChara5Rank = ranks[4];

		GameObject units = Engine.Create("units", root.transform);
		formation.charaIcon = new List<CharaIcon>();
		formation.charaIconsAll = new List<CharaIcon>();
		// The five templates form one row at y 150 with x = -160, -80, 0, 80, 160 (80 apart).
		for (int i = 0; i < 5; i++)
		{
			GameObject template = Engine.Create("charaIcon" + i, units.transform);
			template.transform.localPosition = new Vector3(-160 + 80 * i, 150, 0);
			// The collider makes the icon tappable.
			template.AddComponent<BoxCollider>();
			CharaIcon icon = template.AddComponent<CharaIcon>();
			icon.icon = template.AddComponent<UISprite>();
			Engine.Wire(icon);
			formation.charaIcon.Add(icon);
		}

		MapButton("enterButton", root.transform, root, "Enter");
		formation.messageWindow = Engine.Add<MessageWindow>("messageWindow", root.transform);
		formation.errorLabel = formation.messageWindow.label;
		MapButton("messageCloseButton", formation.messageWindow.transform, formation.messageWindow.gameObject, "Close");
		// The error window is hidden only after its close button is mapped, so it starts closed
		// but complete.
		formation.messageWindow.gameObject.SetActive(false);
	}
}
