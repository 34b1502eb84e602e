// Stand-in for the Tapjoy SDK's TapjoyPlugin (the offer wall): the device has earned GAME_TAPJOY_POINTS points
// (default 0). GetTapPoints answers them, as the SDK does, by the message TapPointsLoaded(points) to the game's
// object "TapJoyReceiver"; once answered they are taken, and later answers are 0.
using System;
using UnityEngine;

public static class TapjoyPlugin
{
	static bool taken;

	public static void GetTapPoints()
	{
		string points = taken ? "0" : (Environment.GetEnvironmentVariable("GAME_TAPJOY_POINTS") ?? "0").Trim();
		taken = true;
		Engine.Log("Tapjoy GetTapPoints: " + points + " points");
		GameObject receiver = GameObject.Find("TapJoyReceiver");
		if (receiver != null) receiver.SendMessage("TapPointsLoaded", points, SendMessageOptions.DontRequireReceiver);
	}
}
