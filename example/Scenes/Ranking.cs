using UnityEngine;

/// <summary>
/// The ranking: RankingManager with its row template in the scrolled panel, the board and period filters,
/// the message window, the name input, the tab buttons and the back button.
/// </summary>
public static partial class Scenes
{
	public static void Ranking()
	{
		GameObject root = Engine.Create("Ranking");
		RankingManager ranking = root.AddComponent<RankingManager>();
		ranking.dragPanel = Engine.Add<UIPanel>("DragPanel", root.transform);
		ranking.dragPanel.clipRange = new Vector4(0, 0, 480, 600);
		ranking.indexOriginal = Engine.Add<RankingIndex>("RankingIndex", ranking.dragPanel.transform);
		ranking.indexOriginal.transform.localPosition = new Vector3(0, 250, 0);

		ranking.selfRankGameObject = Engine.Create("SelfRank", root.transform);
		ranking.selfRankLabel = Engine.Add<UILabel>("SelfRankLabel", ranking.selfRankGameObject.transform);
		ranking.messageWindow = Engine.Create("MessageWindow", root.transform);
		ranking.messageText = Engine.Add<UILabel>("MessageText", ranking.messageWindow.transform);
		ranking.uiInput = Engine.Add<UIInput>("NameInput", root.transform);
		Engine.Wire(ranking);
		// An active filter marks a tab that is not chosen.
		foreach (GameObject filter in new[] { ranking.starFilter, ranking.worldFilter, ranking.todayFilter, ranking.yesterdayFilter, ranking.allFillter })
		{
			filter.AddComponent<UISprite>().spriteName = "filter";
		}

		foreach (string tab in new[] { "Local", "Star", "World", "Today", "Yesterday", "All" })
		{
			MapButton(tab + "Tab", root.transform, root, "SwitchTab", tab);
		}
		Button(Engine.Create("NameSaveButton", root.transform), root, "SaveUserName", null);
		GameObject back = Engine.Create("BackButton", root.transform);
		Button(back, root, "TouchBackButton", null);
		back.AddComponent<UISprite>().spriteName = "go_home";
	}
}
