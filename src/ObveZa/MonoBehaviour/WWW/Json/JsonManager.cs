using System;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Creates JSON operations; keyValuePairs alternate POST keys and values.
	/// </summary>
	public static class JsonManager
	{
		public static JsonOperation Create(string url, params string[] keyValuePairs)
		{
			return Create(url, null, null, null, keyValuePairs);
		}

		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] keyValuePairs)
		{
			return new JsonOperation { url = url, keyValuePairs = keyValuePairs, success = success, failure = failure, @finally = @finally };
		}
	}
}
