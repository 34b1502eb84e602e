using System;
using UnityEngine;

/// <summary>
/// The mode select: three screens (mode, board scale, difficulty) of ModeSelectManager, the first with
/// the way to the stage map behind the fade; the Hard
/// button has its lock and the two lock texts.
/// </summary>
public static partial class Scenes
{
	public static void ModeSelect()
	{
		GameObject root = Engine.Create("ModeSelectManager");
		ModeSelectManager manager = root.AddComponent<ModeSelectManager>();

		manager.mode = Engine.Create("mode", root.transform);
		ModeButton("classicButton", manager.mode.transform, root, "PlayClassic", "Classic");
		// The stage button loads "StageSelect000" through this LoadManager's scene object, behind
		// the fade.
		LoadManager fade = Engine.Add<LoadManager>("LoadManager");
		MapButton("stageButton", manager.mode.transform, fade.scene.gameObject, "Load", "StageSelect000").AddComponent<UILabel>().text = "Stage";

		manager.scale = Engine.Create("scale", root.transform);
		ModeButton("smallButton", manager.scale.transform, root, "PlaySmall", "Small");
		ModeButton("bigButton", manager.scale.transform, root, "PlayBig", "Big");
		// Only the mode screen shows at first; the scale and difficulty screens start inactive.
		manager.scale.SetActive(false);

		manager.difficult = Engine.Create("difficult", root.transform);
		ModeButton("normalButton", manager.difficult.transform, root, "PlayNormal", "Normal");
		GameObject hard = MapButton("hardButton", manager.difficult.transform, root, "PlayHard");
		// This is the BoxCollider MapButton added; while it is disabled, the host's tap refuses
		// the button.
		manager.hardButton = hard.GetComponent<BoxCollider>();
		manager.hardButtonSprite = hard.AddComponent<UISprite>();
		manager.hardButtonSprite.spriteName = "button_hard";
		manager.hardButtonLogoSprite = Engine.Add<UISprite>("hardButtonLogo", hard.transform);
		manager.hardButtonLogoSprite.spriteName = "logo_hard";
		// The lock is a child of the Hard button, so it moves and hides with it.
		manager.hardButtonLock = Engine.Create("hardButtonLock", hard.transform);
		manager.hardButtonLock.AddComponent<UISprite>().spriteName = "lock";
		manager.lock_text_1 = Engine.Add<UILabel>("lock_text_1", manager.difficult.transform).gameObject;
		manager.lock_text_1.GetComponent<UILabel>().text = "Hard opens after 25 cleared stages.";
		manager.lock_text_2 = Engine.Add<UILabel>("lock_text_2", manager.difficult.transform).gameObject;
		manager.lock_text_2.GetComponent<UILabel>().text = "Hard opens after 75 cleared stages.";
		manager.difficult.SetActive(false);
	}

	/// <summary>
	/// A mode button with its label; the host taps it by its object name.
	/// </summary>
	static void ModeButton(string name, Transform parent, GameObject target, string method, string text)
	{
		MapButton(name, parent, target, method).AddComponent<UILabel>().text = text;
	}
}
