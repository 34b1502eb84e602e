namespace Cross
{
	using System;

	/// <summary>
	/// Creates the JSON operations of the Cross services; ObveZa's JsonManager sends them and calls them back.
	/// </summary>
	public static class JsonManager
	{
		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] keyValuePairs)
		{
			return new JsonOperation { url = url, keyValuePairs = keyValuePairs, success = Of(success), failure = Of(failure), @finally = Of(@finally) };
		}

		private static Action<ObveZa.MonoBehaviour.WWW.Json.JsonOperation> Of(Action<JsonOperation> action)
		{
			if (action == null)
				return null;
			return operation => action((JsonOperation)operation);
		}
	}
}
