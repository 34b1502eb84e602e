namespace Cross
{
	using System;

	/// <summary>
	/// Server call for tweets.
	/// </summary>
	public static class TwitterService
	{
		public static JsonOperation Tweet(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return null;
		}
	}
}
