// Stand-in of the game's server: an HTTP server on 127.0.0.1 (System.Net.HttpListener) that answers every
// URL the game posts to, keeping per-device state in memory and computing each JSON reply from what it was
// sent and what it stored. Only the path counts (the game swaps scheme, host and port for GAME_SERVER);
// the "/defense2web/rest" prefix is optional. Bodies are application/x-www-form-urlencoded.
//
// Paths (under /defense2web/rest) of the services that src/Cross names (TwitterService, LineService,
// FacebookService, AdManager) (POST keys -> reply):
//   /twitter/tweet                       device_id, type                   -> {count}  shares today (device, type)
//   /line/sendMessage                    device_id, type                   -> {count}  same, for LINE
//   /facebook/invite                     device_id, facebook_id, type, invited_id -> {count, total}
//   /facebook/loadUnreflectedInviteList  device_id, facebook_id, type      -> {list:[{facebookId, invitedId, type, deviceId, inviteDatetime}]}
//   /facebook/reflectInviteReward        device_id, facebook_id            -> {count}  invites marked reflected
//   /ad/loadAdTable                      device_id, country_code, [type]   -> Cross.AdTable {list:[Status], status, eof}
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Server
{
	/// <summary>The base path of the game's URLs (optional here; routing: ServerState.Handle).</summary>
	public static class Paths
	{
		public const string Base = "/defense2web/rest";
	}

	/// <summary>The posted form: key to value; missing keys read as "" or the default.</summary>
	public class Form : Dictionary<string, string>
	{
		public string S(string key) { string v; return TryGetValue(key, out v) && v != null ? v : ""; }
		public int I(string key, int def = 0) { int v; return int.TryParse(S(key), out v) ? v : def; }
		public bool Has(string key) { return ContainsKey(key); }
	}

	/// <summary>Thrown by a handler for a request it can't take (answered 400, so the game's failure runs).</summary>
	public class BadRequest : Exception { public BadRequest(string m) : base(m) { } }

	/// <summary>The server, startable in process by tests: <c>var s = ServerStub.Start(0); ... s.Stop();</c></summary>
	public class ServerStub
	{
		/// <summary>The server's "now" for every date rule (login days, ranking periods, code expiry); tests may replace it.</summary>
		public static Func<DateTime> Clock = () => DateTime.Now;

		/// <summary>http://127.0.0.1:PORT (what GAME_SERVER is set to).</summary>
		public string BaseUrl { get; private set; }
		/// <summary>Everything stored; lock State.Sync while reading it from another thread.</summary>
		public ServerState State { get; private set; }
		/// <summary>Print one line per request.</summary>
		public bool Log;

		private HttpListener listener;

		/// <summary>Starts listening on 127.0.0.1:port (0 picks a free port).</summary>
		public static ServerStub Start(int port)
		{
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start(); port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
			}
			var s = new ServerStub { BaseUrl = "http://127.0.0.1:" + port, State = new ServerState(), listener = new HttpListener() };
			s.listener.Prefixes.Add(s.BaseUrl + "/");
			s.listener.Start();
			Task.Run(s.Loop);
			return s;
		}

		public void Stop() { try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { } }

		private async Task Loop()
		{
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch (Exception) { break; }
				_ = Task.Run(() => Serve(ctx));
			}
		}

		private void Serve(HttpListenerContext ctx)
		{
			int code = 200; string path = ctx.Request.Url.AbsolutePath;
			object reply;
			try {
				Form form = ReadForm(ctx.Request);
				lock (State.Sync) reply = State.Handle(path, form);
				if (reply == null) { code = 404; reply = new { status = false, error = "unknown path " + path }; }
			} catch (Exception e) {
				code = e is BadRequest ? 400 : 500; reply = new { status = false, error = e.Message };
			}
			string body = JsonConvert.SerializeObject(reply);
			if (Log) Console.WriteLine("{0} {1} {2} -> {3} {4}", Clock().ToString("HH:mm:ss"), ctx.Request.HttpMethod, path, code, body.Length > 300 ? body.Substring(0, 300) + "..." : body);
			try {
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				ctx.Response.StatusCode = code;
				ctx.Response.ContentType = "application/json; charset=utf-8";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			} catch (Exception) { }
		}

		/// <summary>The query string and the url-encoded body, body keys winning.</summary>
		public static Form ReadForm(HttpListenerRequest request)
		{
			var form = new Form();
			Add(form, request.Url.Query.TrimStart('?'));
			if (request.HasEntityBody) {
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) Add(form, reader.ReadToEnd());
			}
			return form;
		}

		private static void Add(Form form, string encoded)
		{
			var pairs = System.Web.HttpUtility.ParseQueryString(encoded, Encoding.UTF8);
			foreach (string key in pairs.AllKeys) if (key != null) form[key] = pairs[key];
		}
	}

	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
			ServerStub server = ServerStub.Start(port);
			server.Log = true;
			Console.WriteLine("listening on " + server.BaseUrl);
			var done = new ManualResetEventSlim();
			Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
			using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); }))
				done.Wait();
			server.Stop();
			Console.WriteLine("stopped");
		}
	}
}
