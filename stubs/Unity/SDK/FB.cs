// Stand-in for the Facebook Unity SDK's FB class: the signed-in user id from GAME_FACEBOOK_ID (default empty);
// an app request of a signed-in user picks the friends listed in GAME_FACEBOOK_FRIENDS (comma list, default none:
// the user cancels); without a user id it is cancelled.
using System;
using System.Linq;

public static class FB
{
	static int requests;

	public static string UserId
	{
		get { return Environment.GetEnvironmentVariable("GAME_FACEBOOK_ID") ?? ""; }
	}

	/// <summary>Answers at once with the SDK's result text: {"request":id,"to":[ids]} or {"cancelled":true}.</summary>
	public static void AppRequest(string message, string title = "", Action<FBResult> callback = null)
	{
		string[] to = (UserId.Length == 0 ? "" : Environment.GetEnvironmentVariable("GAME_FACEBOOK_FRIENDS") ?? "").Split(',')
			.Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
		string text = to.Length == 0 ? "{\"cancelled\":true}"
			: "{\"request\":\"" + (++requests) + "\",\"to\":[" + string.Join(",", to.Select(s => "\"" + s + "\"")) + "]}";
		UnityEngine.Engine.Log("Facebook app request \"" + message + "\": " + text);
		if (callback != null) callback(new FBResult(text));
	}
}
