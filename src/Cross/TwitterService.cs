namespace Cross
{
	using System;
	using ObveZa.MonoBehaviour.WWW.Json;

	/// <summary>
	/// Server call for tweets; the reply's count is the device's tweets of that type today.
	/// </summary>
	public static class TwitterService
	{
		public static JsonOperation Tweet(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation jsonOperation = JsonManager.Create(URL.Main + "/twitter/tweet", success, failure, @finally,
				"device_id", deviceId,
				"type", type.ToString());
			jsonOperation.Start();
			return jsonOperation;
		}
	}
}
