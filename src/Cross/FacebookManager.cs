namespace Cross
{
	using System;
	using System.Collections.Generic;
	using Newtonsoft.Json;
	using UnityEngine;

	/// <summary>
	/// Facebook requests.
	/// </summary>
	public static class FacebookManager
	{
		private const string InviteDayKey = "Cross_Facebook_InviteDay";
		private const string InviteUsersKey = "Cross_Facebook_InviteUsers";

		/// <summary>
		/// The device id sent with Facebook services.
		/// </summary>
		public static string DeviceId
		{
			get { return Global.deviceId; }
		}

		/// <summary>
		/// Asks the user to invite friends; callback gets the SDK's result.
		/// </summary>
		public static void AppRequest(Action<FBResult> callback)
		{
			FB.AppRequest("Come and play with me!", "Invitation", callback);
		}

		/// <summary>
		/// The users of a request that were not invited today; they are kept as invited today.
		/// </summary>
		public static List<string> AppDailyUniqueValidRequestUser(FBResult result)
		{
			List<string> valid = new List<string>();
			AppRequestResult request = result == null || string.IsNullOrEmpty(result.Text) ? null : JsonConvert.DeserializeObject<AppRequestResult>(result.Text);
			if (request == null || request.to == null)
				return valid;

			string today = DateTime.Now.ToString("yyyy-MM-dd");
			List<string> invited = new List<string>();
			if (PlayerPrefs.GetString(InviteDayKey) == today)
				invited.AddRange(PlayerPrefs.GetString(InviteUsersKey).Split(','));
			foreach (string id in request.to) {
				if (!string.IsNullOrEmpty(id) && !invited.Contains(id)) {
					invited.Add(id);
					valid.Add(id);
				}
			}
			PlayerPrefs.SetString(InviteDayKey, today);
			PlayerPrefs.SetString(InviteUsersKey, string.Join(",", invited.ToArray()));
			PlayerPrefs.Save();
			return valid;
		}

		/// <summary>
		/// The SDK's result of an app request.
		/// </summary>
		private class AppRequestResult
		{
			public string request;
			public List<string> to;
		}
	}
}
