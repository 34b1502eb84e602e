using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle scene: GameSystem with the five lanes, the players, the enemies' entry and breach lines, the items and the result.
/// </summary>
public static partial class Scenes
{
	static partial void StageShop(GameSystem game);

	static partial void StageShare(GameSystem game);

	public static void Stage()
	{
		GameSystem game = Engine.Add<GameSystem>("GameSystem");
		StageShop(game);
		StageShare(game);
	}
}
