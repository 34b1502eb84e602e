using System;
using Newtonsoft.Json;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// One POST to url with its key/value pairs and callbacks; text is the reply.
	/// </summary>
	public class JsonOperation
	{
		public string url;
		public string[] keyValuePairs;
		public Action<JsonOperation> success;
		public Action<JsonOperation> failure;
		public Action<JsonOperation> @finally;
		public string text;

		public void Start()
		{
		}

		/// <summary>
		/// The reply as T, or default when there is none.
		/// </summary>
		public T GetJson<T>()
		{
			if (string.IsNullOrEmpty(text))
				return default(T);
			return JsonConvert.DeserializeObject<T>(text);
		}

		public void DebugLog()
		{
			UnityEngine.Debug.Log(url + " " + text);
		}
	}
}
