namespace Cross
{
	using System;

	/// <summary>
	/// Server calls for Facebook invites.
	/// </summary>
	public static class FacebookService
	{
		public static JsonOperation LoadUnreflectedInviteList(string deviceId, string facebookId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return null;
		}

		public static JsonOperation ReflectInviteReward(string deviceId, string facebookId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return null;
		}

		public static JsonOperation Invite(string deviceId, string facebookId, int type, string requestUserId, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return null;
		}
	}
}
