namespace Cross
{
	using System;
	using ObveZa.MonoBehaviour.WWW.Json;

	/// <summary>
	/// Server call for LINE shares; the reply's count is the device's shares of that type today.
	/// </summary>
	public static class LineService
	{
		public static JsonOperation SendMessage(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation jsonOperation = JsonManager.Create(URL.Main + "/line/sendMessage", success, failure, @finally,
				"device_id", deviceId,
				"type", type.ToString());
			jsonOperation.Start();
			return jsonOperation;
		}
	}
}
