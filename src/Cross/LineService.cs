namespace Cross
{
	using System;

	/// <summary>
	/// Server call for LINE shares.
	/// </summary>
	public static class LineService
	{
		public static JsonOperation SendMessage(string deviceId, int type, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return null;
		}
	}
}
