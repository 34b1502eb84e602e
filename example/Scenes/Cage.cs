using UnityEngine;

/// <summary>
/// The cats' cage, only as far as the names go: the player's name window (opens by itself once, on a save
/// that has no name yet) and the cat name window (NameInputWindow.OpenCatName).
/// </summary>
public static partial class Scenes
{
	public static void Cage()
	{
		GameObject root = Engine.Create("Cage");
		NameWindow("NameInputWindow", root.transform, false);
		NameWindow("CatNameInputWindow", root.transform, true);
	}
}
