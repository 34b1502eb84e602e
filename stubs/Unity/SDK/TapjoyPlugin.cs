// Stand-in for the Tapjoy SDK's TapjoyPlugin: no offer wall, so no points.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void GetTapPoints()
	{
		Engine.Log("Tapjoy GetTapPoints: 0 points");
	}
}
