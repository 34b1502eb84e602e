using System;
using System.Collections.Generic;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Creates JSON operations (keyValuePairs alternate POST keys and values) and calls back the started ones
	/// from a kept object's Update once their request is done.
	/// </summary>
	public static class JsonManager
	{
		private static Receiver receiver;

		public static JsonOperation Create(string url, params string[] keyValuePairs)
		{
			return Create(url, null, null, null, keyValuePairs);
		}

		public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params string[] keyValuePairs)
		{
			return new JsonOperation { url = url, keyValuePairs = keyValuePairs, success = success, failure = failure, @finally = @finally };
		}

		/// <summary>
		/// Operations started and not yet called back.
		/// </summary>
		public static int Running
		{
			get { return receiver == null ? 0 : receiver.running.Count; }
		}

		internal static void Add(JsonOperation operation)
		{
			if (receiver == null)
			{
				UnityEngine.GameObject go = new UnityEngine.GameObject("JsonManager");
				UnityEngine.Object.DontDestroyOnLoad(go);
				receiver = go.AddComponent<Receiver>();
			}
			receiver.running.Add(operation);
		}

		private class Receiver : UnityEngine.MonoBehaviour
		{
			public List<JsonOperation> running = new List<JsonOperation>();

			void Update()
			{
				foreach (JsonOperation operation in running.ToArray())
				{
					if (operation.isDone)
					{
						running.Remove(operation);
						operation.Finish();
					}
				}
			}
		}
	}
}
