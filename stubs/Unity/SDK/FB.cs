// Stand-in for the Facebook Unity SDK's FB class: the signed-in user id from GAME_FACEBOOK_ID (default empty).
using System;

public static class FB
{
	public static string UserId
	{
		get { return Environment.GetEnvironmentVariable("GAME_FACEBOOK_ID") ?? ""; }
	}
}
