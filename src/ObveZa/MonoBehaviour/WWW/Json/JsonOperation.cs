using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// One POST of the key/value pairs as a form to url. Start sends it in the background; in a later frame
	/// success (or failure: HTTP error, no connection, unparsable reply) and then finally are called on the
	/// main thread. text is the reply, error why it failed.
	/// </summary>
	public class JsonOperation
	{
		public string url;
		public string[] keyValuePairs;
		public Action<JsonOperation> success;
		public Action<JsonOperation> failure;
		public Action<JsonOperation> @finally;
		public string text;
		public string error;

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private Task task;

		internal bool isDone
		{
			get { return task != null && task.IsCompleted; }
		}

		/// <summary>
		/// The setting GAME_SERVER (e.g. http://127.0.0.1:5080) takes the place of the scheme, host and port of
		/// url; without it nothing is sent and the operation fails.
		/// </summary>
		public void Start()
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server))
			{
				error = "GAME_SERVER is not set: not sent";
				task = Task.CompletedTask;
			}
			else
			{
				Uri to = new Uri(server);
				string address = new UriBuilder(url) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri.ToString();
				task = Task.Run(() => Post(address));
			}
			JsonManager.Add(this);
		}

		private void Post(string address)
		{
			try
			{
				List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
				for (int i = 0; keyValuePairs != null && i + 1 < keyValuePairs.Length; i += 2)
				{
					form.Add(new KeyValuePair<string, string>(keyValuePairs[i], keyValuePairs[i + 1]));
				}
				using (HttpResponseMessage reply = client.PostAsync(address, new FormUrlEncodedContent(form)).Result)
				{
					text = reply.Content.ReadAsStringAsync().Result;
					if (!reply.IsSuccessStatusCode)
					{
						error = "HTTP " + (int)reply.StatusCode;
						return;
					}
					JToken.Parse(text);
				}
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>
		/// Called by JsonManager on the main thread once the request is done.
		/// </summary>
		internal void Finish()
		{
			if (error == null)
			{
				if (success != null) success(this);
			}
			else
			{
				if (failure != null) failure(this);
			}
			if (@finally != null) @finally(this);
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
			UnityEngine.Debug.Log(url + " " + (error != null ? error + " " : string.Empty) + text);
		}
	}
}
