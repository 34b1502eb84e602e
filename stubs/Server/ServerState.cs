// Stand-in of the game's server: the stored state and the handler of each path (see ServerStub.cs).
using System;
using System.Linq;
using System.Collections.Generic;

namespace Server
{
	/// <summary>One received request (the entries of the per-device history).</summary>
	public class Request
	{
		public string Path;      // normalised, e.g. "/history/insertUserAction"
		public string Name;      // last path segment, e.g. "insertUserAction"
		public Form Form;
	}

	/// <summary>An account: moved to the new device id by a takeover.</summary>
	public class Player
	{
		public int UserId;
		public string RegisteredId, DeviceId, Country = "", Name = "", Achieve = "", Items = "";
		public string[] States = Enumerable.Repeat("0", 10).ToArray();   // user_state01..10
		public int DeleteFlg;                                            // 1: taken over, until the device posts delete_flg
		public DateTime Updated;                                         // the last status post (ranking periods)
		public SortedDictionary<int, Unit> Units = new SortedDictionary<int, Unit>();   // by sid (local row id)
		public SortedDictionary<int, Arm> Arms = new SortedDictionary<int, Arm>();
		/// <summary>Total stars: the sum of the per-stage digits of user_achieve (star board).</summary>
		public int Stars { get { return Achieve.Where(char.IsDigit).Sum(c => c - '0'); } }
		/// <summary>Stages reached: user_state01 (world board).</summary>
		public int Stages { get { int v; return int.TryParse(States[0], out v) ? v : 0; } }
	}

	public class Unit { public int Sid, UnitId, Level, Exp, ArmsId, IsDeck; }
	public class Arm { public int Sid, ArmsId, UnitId; }
	public class LoginDays { public DateTime LastDay; public int Renzoku, Consecutive, Total; }
	public class ChangeCode { public string Code, DeviceId; public DateTime Expires; }
	public class Invite { public string FacebookId, InvitedId, DeviceId; public int Type; public DateTime Time; public bool Reflected; }

	public class ServerState
	{
		public readonly object Sync = new object();
		public const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		private const int ChangeCodeDays = 7, RankingSize = 100;

		public Dictionary<string, Player> Players = new Dictionary<string, Player>();        // by device id
		public Dictionary<string, List<Request>> History = new Dictionary<string, List<Request>>(); // by device id
		public Dictionary<string, LoginDays> Logins = new Dictionary<string, LoginDays>();    // by device id
		public Dictionary<string, int> Shares = new Dictionary<string, int>();                // "service|device|type|day"
		public Dictionary<string, ChangeCode> ChangeCodes = new Dictionary<string, ChangeCode>(); // by code
		public Dictionary<string, List<Invite>> Invites = new Dictionary<string, List<Invite>>(); // by inviter's facebook id
		public List<Ad> Ads = Tables.Ads();
		public List<Incentive> Incentives = Tables.Incentives();
		public List<AdStatus> AdTable = Tables.AdTable();

		private readonly Random random = new Random();
		private readonly HashSet<string> numbers = new HashSet<string>();
		private int nextUserId = 1;

		private static DateTime Now { get { return ServerStub.Clock(); } }

		/// <summary>The requests a device sent, oldest first; with name (e.g. "insertUserAction") only those.</summary>
		public List<Request> HistoryOf(string deviceId, string name = null)
		{
			List<Request> list;
			if (!History.TryGetValue(deviceId ?? "", out list)) return new List<Request>();
			return name == null ? list : list.Where(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
		}

		/// <summary>The share count of a device today for "twitter" or "line".</summary>
		public int SharesToday(string service, string deviceId, int type)
		{
			int n; return Shares.TryGetValue(ShareKey(service, deviceId, type), out n) ? n : 0;
		}

		/// <summary>Answers one request; null for an unknown path.</summary>
		public object Handle(string path, Form form)
		{
			path = path.TrimEnd('/');
			if (path.StartsWith(Paths.Base, StringComparison.OrdinalIgnoreCase)) path = path.Substring(Paths.Base.Length);
			var req = new Request { Path = path, Name = path.Substring(path.LastIndexOf('/') + 1), Form = form };
			string device = form.S("device_id");
			List<Request> history;
			if (device != "") (History.TryGetValue(device, out history) ? history : History[device] = new List<Request>()).Add(req);
			switch (path.ToLowerInvariant()) {
			case "/user/updateuserstatus": return UpdateUserStatus(form);
			case "/defense/loaduserdata": case "/user/loaduserstatusjewel12": return LoadUserdata(form);
			case "/defense/updateuserunit": case "/defense/updateuserunit2": return UpdateUserUnit(form);
			case "/defense/updateuserarms": case "/defense/updateuserarms2": return UpdateUserArms(form);
			case "/user/loadadstatus": return LoadAdStatus(form, false);
			case "/user/loadadstatusbyid": return LoadAdStatus(form, true);
			case "/user/loadincentiveflgresource": return LoadIncentive(form);
			case "/user/checkutil": return CheckUtil(form);
			case "/battle/loadrankinglist": return LoadRanking(form, form.I("battle_category"));
			case "/battle/loadstarrankinglist": return LoadRanking(form, 0);
			case "/battle/loaddatetime": return new { datetime = Now.ToString(DateFormat), status = true, eof = true };
			case "/device/loadchangecode": return LoadChangeCode(form);
			case "/device/executedevicechange": return ExecuteDeviceChange(form);
			case "/twitter/tweet": return Share("twitter", form);
			case "/line/sendmessage": return Share("line", form);
			case "/facebook/invite": return FacebookInvite(form);
			case "/facebook/loadunreflectedinvitelist": return LoadUnreflected(form);
			case "/facebook/reflectinvitereward": return Reflect(form);
			case "/ad/loadadtable": return LoadAdTable(form);
			case "/history/insertuserlogin": case "/history/insertuseraction": case "/history/insertuserpurchase":
			case "/history/insertuseritems": case "/battle/insertuserscore": case "/battle/inserteventuserscore":
			case "/user/updatecatstatus": case "/user/requestpresentitem":
			case "/facebook/insertfacebook": case "/facebook/updatefacebookuser":
				return Recorded(req);
			case "/user/requestpresentlist": case "/user/requestpresenthistory": case "/battle/loadcurrentevent":
			case "/battle/loadeventrewards": case "/battle/loadeventuserrank":
				return new { list = new object[0], status = true, eof = true };   // the game has no presents or events
			default: return null;
			}
		}

		// ---- user status and user data ----

		private Player NewPlayer(string device)
		{
			return new Player { UserId = nextUserId++, RegisteredId = NewNumber(), DeviceId = device };
		}

		private static string DeviceOf(Form f)
		{
			if (f.S("device_id") == "") throw new BadRequest("device_id is missing");
			return f.S("device_id");
		}

		private Player PlayerOf(Form f)
		{
			string device = DeviceOf(f);
			Player p;
			if (!Players.TryGetValue(device, out p)) Players[device] = p = NewPlayer(device);
			return p;
		}

		private object UpdateUserStatus(Form f)
		{
			Player p = PlayerOf(f);
			if (f.Has("delete_flg")) {
				p.DeleteFlg = f.I("delete_flg");          // the device acknowledges the takeover
			} else if (p.DeleteFlg == 0) {              // a taken-over device's old status is not kept
				if (f.Has("country_code")) p.Country = f.S("country_code");
				if (f.Has("user_name")) p.Name = f.S("user_name");
				if (f.Has("user_achieve")) p.Achieve = f.S("user_achieve");
				if (f.Has("user_items")) p.Items = f.S("user_items");
				for (int i = 0; i < 10; i++) {
					string key = "user_state" + (i + 1).ToString("00");
					if (f.Has(key)) p.States[i] = f.S(key);
				}
				p.Updated = Now;
			}
			return new {
				user_id = p.UserId, deviceId = p.DeviceId, user_state01 = p.States[0], user_state02 = p.States[1],
				user_state03 = p.States[2], user_state04 = p.States[3], user_state05 = p.States[4],
				resistered_id = p.RegisteredId, delete_flg = p.DeleteFlg, status = true, eof = true
			};
		}

		private object LoadUserdata(Form f)
		{
			Player p;
			bool known = Players.TryGetValue(DeviceOf(f), out p);
			return new {
				userAchieve = known ? p.Achieve : "", userItems = known ? p.Items : "", userEvent = "",
				status = known, eof = true,
				unitList = known ? p.Units.Values.Select(u => new {
					id = u.Sid, sid = u.Sid, userId = p.UserId, unitId = u.UnitId, unitLevel = u.Level,
					unitExp = u.Exp, armsId = u.ArmsId, isdeck = u.IsDeck }).ToArray() : null,
				armsList = known ? p.Arms.Values.Select(a => new {
					name = "", id = a.Sid, sid = a.Sid, armsId = a.ArmsId, unitId = a.UnitId }).ToArray() : null
			};
		}

		private object UpdateUserUnit(Form f)
		{
			Player p = PlayerOf(f);
			int sid = f.I("sid");
			p.Units[sid] = new Unit { Sid = sid, UnitId = f.I("unit_id"), Level = f.I("unit_level", 1), Exp = f.I("unit_exp"),
				ArmsId = f.I("arms_id", -1), IsDeck = f.I("isdeck") };
			return new { count = p.Units.Count, status = true, eof = true };
		}

		private object UpdateUserArms(Form f)
		{
			Player p = PlayerOf(f);
			int sid = f.I("sid");
			p.Arms[sid] = new Arm { Sid = sid, ArmsId = f.I("arms_id"), UnitId = f.I("unit_id") };
			return new { count = p.Arms.Count, status = true, eof = true };
		}

		/// <summary>History and other write-only paths: stored (History); count = this device's posts to it.</summary>
		private object Recorded(Request req)
		{
			return new { count = HistoryOf(req.Form.S("device_id")).Count(r => r.Path == req.Path), status = true, eof = true };
		}

		// ---- ads, information dialog, login bonus ----

		private static IEnumerable<T> ForCountry<T>(IEnumerable<T> rows, string country) where T : Row
		{
			// A row for the asking country replaces the general row (Country null) of the same id.
			return rows.Where(r => r.Country == null || string.Equals(r.Country, country, StringComparison.OrdinalIgnoreCase))
				.GroupBy(r => r.id).Select(g => g.FirstOrDefault(r => r.Country != null) ?? g.First());
		}

		private object LoadAdStatus(Form f, bool byId)
		{
			var ads = ForCountry(Ads, f.S("country_code")).Where(a => !byId || a.id == f.I("id")).ToArray();
			return new { adList = ads, status = true, eof = true };
		}

		private object LoadIncentive(Form f)
		{
			DateTime now = Now;
			var list = ForCountry(Incentives, f.S("country_code")).Where(r => r.activeFlg == 1 && r.dispType == f.I("disp_type", -1)
				&& DateTime.Parse(r.startDatetime) <= now && now <= DateTime.Parse(r.endDatetime)).ToArray();
			return new { incentive_list = list, status = true, eof = true };
		}

		private object LoadAdTable(Form f)
		{
			var list = AdTable.Where(r => !f.Has("type") || r.Type == f.I("type")).ToArray();
			return new { list = list, status = true, eof = true };
		}

		private object CheckUtil(Form f)
		{
			string device = DeviceOf(f);
			LoginDays l;
			if (!Logins.TryGetValue(device, out l)) Logins[device] = l = new LoginDays();
			DateTime today = Now.Date;
			int bonus = 0;
			if (l.LastDay != today) {                     // first check of the day: the bonus
				bonus = 1;
				l.Renzoku = l.LastDay == today.AddDays(-1) ? 1 : 0;
				l.Consecutive = l.Renzoku == 1 ? l.Consecutive + 1 : 1;
				l.Total++;
				l.LastDay = today;
			}
			return new { bonus_flg = bonus, is_renzoku = l.Renzoku, login_renzoku = l.Consecutive, login_total = l.Total,
				roulette_haba_type = 1, status = true, eof = true };
		}

		// ---- ranking ----

		private object LoadRanking(Form f, int board)
		{
			int period = f.I("period");                   // 0 all, 1 today, 2 yesterday (RankingManager.Period)
			DateTime today = Now.Date;
			Func<Player, int> score = board == 0 ? (Func<Player, int>)(p => p.Stars) : (p => p.Stages);
			var ranked = Players.Values.Where(p => p.DeleteFlg == 0 && score(p) > 0
					&& (period == 1 ? p.Updated.Date == today : period == 2 ? p.Updated.Date == today.AddDays(-1) : true))
				.OrderByDescending(score).ThenBy(p => p.Updated).ThenBy(p => p.UserId).ToList();
			int self = ranked.FindIndex(p => p.DeviceId == f.S("device_id")) + 1;   // 0: not ranked
			var rows = ranked.Take(RankingSize).Select((p, i) => new {
				rankNo = i + 1, point = score(p), userName = p.Name, countryCode = p.Country, insertTime = p.Updated.ToString(DateFormat)
			}).ToArray();
			return new { rankList = rows, selfRank = self, status = true, eof = true };
		}

		// ---- device takeover ----

		/// <summary>A fresh 9-digit number, never issued before (registered ids and change codes).</summary>
		private string NewNumber()
		{
			string n;
			do n = random.Next(100000000, 1000000000).ToString(); while (!numbers.Add(n));
			return n;
		}

		private object LoadChangeCode(Form f)
		{
			Player p;
			if (!Players.TryGetValue(f.S("device_id"), out p) || p.DeleteFlg == 1)
				return new { newDeviceChangeCode = "", expirationDatetime = "", status = false, eof = true };
			foreach (var old in ChangeCodes.Values.Where(c => c.DeviceId == p.DeviceId).ToList()) ChangeCodes.Remove(old.Code);
			var code = new ChangeCode { Code = NewNumber(), DeviceId = p.DeviceId, Expires = Now.AddDays(ChangeCodeDays) };
			ChangeCodes[code.Code] = code;
			return new { newDeviceChangeCode = code.Code, expirationDatetime = code.Expires.ToString(DateFormat), status = true, eof = true };
		}

		/// <summary>errorCode 1: wrong user code or change code; 2: expired (DeviceChangeCode's messages).</summary>
		private object ExecuteDeviceChange(Form f)
		{
			string device = DeviceOf(f);
			ChangeCode code; Player old = null;
			int error = 0;
			if (!ChangeCodes.TryGetValue(f.S("change_code").Trim(), out code) || !Players.TryGetValue(code.DeviceId, out old)
				|| old.RegisteredId != f.S("invitation_code").Trim() || code.DeviceId == device)
				error = 1;
			else if (Now > code.Expires)
				error = 2;
			if (error != 0) return new { isComplete = false, errorCode = error, status = true, eof = true };
			ChangeCodes.Remove(code.Code);
			old.DeviceId = device;                          // the account now belongs to the new device
			Players[device] = old;
			Player left = NewPlayer(code.DeviceId);         // the old device gets an empty account, told by delete_flg
			left.DeleteFlg = 1;
			Players[code.DeviceId] = left;
			return new { isComplete = true, errorCode = 0, status = true, eof = true };
		}

		// ---- sharing and Facebook ----

		private static string ShareKey(string service, string device, int type)
		{
			return service + "|" + device + "|" + type + "|" + Now.ToString("yyyy-MM-dd");
		}

		private object Share(string service, Form f)
		{
			string key = ShareKey(service, DeviceOf(f), f.I("type"));
			int n; Shares.TryGetValue(key, out n);
			Shares[key] = ++n;
			return new { count = n, status = true, eof = true };
		}

		private List<Invite> InvitesOf(string facebookId)
		{
			List<Invite> list;
			return Invites.TryGetValue(facebookId, out list) ? list : (Invites[facebookId] = new List<Invite>());
		}

		/// <summary>Stores an invite (once per invited id and day); count = distinct ids invited today.</summary>
		private object FacebookInvite(Form f)
		{
			List<Invite> list = InvitesOf(f.S("facebook_id"));
			DateTime today = Now.Date;
			string invited = f.S("invited_id");
			if (!list.Any(i => i.InvitedId == invited && i.Time.Date == today))
				list.Add(new Invite { FacebookId = f.S("facebook_id"), InvitedId = invited, DeviceId = f.S("device_id"), Type = f.I("type"), Time = Now });
			return new { count = list.Count(i => i.Time.Date == today), total = list.Count, status = true, eof = true };
		}

		private object LoadUnreflected(Form f)
		{
			var list = InvitesOf(f.S("facebook_id")).Where(i => !i.Reflected && (!f.Has("type") || i.Type == f.I("type")))
				.Select(i => new { facebookId = i.FacebookId, invitedId = i.InvitedId, type = i.Type, deviceId = i.DeviceId,
					inviteDatetime = i.Time.ToString(DateFormat) }).ToList();
			return new { list = list, status = true, eof = true };
		}

		private object Reflect(Form f)
		{
			var open = InvitesOf(f.S("facebook_id")).Where(i => !i.Reflected).ToList();
			foreach (var i in open) i.Reflected = true;
			return new { count = open.Count, status = true, eof = true };
		}
	}
}
