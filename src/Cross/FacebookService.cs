namespace Cross
{
	using System;
	using ObveZa.MonoBehaviour.WWW.Json;

	/// <summary>
	/// Server calls for Facebook invites.
	/// </summary>
	public static class FacebookService
	{
		/// <summary>
		/// The invites of type by facebookId whose reward is not reflected yet (FacebookRecceiver.FacebookInviteRewardList).
		/// </summary>
		public static JsonOperation LoadUnreflectedInviteList(string deviceId, string facebookId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation jsonOperation = JsonManager.Create(URL.Main + "/facebook/loadUnreflectedInviteList", success, failure, @finally,
				"device_id", deviceId,
				"facebook_id", facebookId,
				"type", type.ToString());
			jsonOperation.Start();
			return jsonOperation;
		}

		/// <summary>
		/// Marks the invites of facebookId as rewarded.
		/// </summary>
		public static JsonOperation ReflectInviteReward(string deviceId, string facebookId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation jsonOperation = JsonManager.Create(URL.Main + "/facebook/reflectInviteReward", success, failure, @finally,
				"device_id", deviceId,
				"facebook_id", facebookId);
			jsonOperation.Start();
			return jsonOperation;
		}

		/// <summary>
		/// Reports that facebookId invited requestUserId.
		/// </summary>
		public static JsonOperation Invite(string deviceId, string facebookId, int type, string requestUserId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation jsonOperation = JsonManager.Create(URL.Main + "/facebook/invite", success, failure, @finally,
				"device_id", deviceId,
				"facebook_id", facebookId,
				"type", type.ToString(),
				"invited_id", requestUserId);
			jsonOperation.Start();
			return jsonOperation;
		}
	}
}
