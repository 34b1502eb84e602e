namespace Cross
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Facebook requests.
	/// </summary>
	public static class FacebookManager
	{
		/// <summary>
		/// The device id sent with Facebook services.
		/// </summary>
		public static string DeviceId
		{
			get { return Global.deviceId; }
		}

		public static void AppRequest(Action<FBResult> callback)
		{
		}

		/// <summary>
		/// The users of a request that were not invited today.
		/// </summary>
		public static List<string> AppDailyUniqueValidRequestUser(FBResult result)
		{
			return new List<string>();
		}
	}
}
