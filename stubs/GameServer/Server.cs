// Stand-in for the game's server: the client's JSON-RPC protocol, app-info, asset lists and bundles on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	// one RPC call: params as sent, the data element (5th entry) and the player of the session
	public class Call
	{
		public string Method;
		public JArray Params;
		public JToken Data;
		public Session Session;
		public JObject Player;
		public JObject User { get { return (JObject)Player["userdata"]; } }
	}

	public class Session
	{
		public string Token;
		public string SignIn;
	}

	public partial class Server
	{
		public JObject State;		// state.json: players by sign-in id, templates of a new player and girl
		public JObject Master;		// master.json: tables, talk scripts, asset lists
		public string Maintenance;	// when set, every call answers rc_maintenance with this message
		public string Today;		// the day setting: "yyyy-MM-dd" or "+N" (days after the real today); unset, the real clock
		public int Port;
		public readonly Dictionary<string, Func<Call, JObject>> Methods = new Dictionary<string, Func<Call, JObject>>();
		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
		readonly protocol.crypt_AES_RJ256 cipher = new jsonStreamCrypting.vhscrypter();
		HttpListener listener;
		long shift;					// seconds from the real clock to the server's, whole days by the Today setting
		[ThreadStatic] static long threadShift;	// the shift of the server whose calls this thread answers

		// each group of methods has its own Register* method (one file a group)
		public Server()
		{
			foreach (var m in GetType().GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
				if (m.Name.StartsWith("Register") && m.GetParameters().Length == 0) m.Invoke(this, null);
		}

		// state.json is read from stateFile, master.json from the same folder; each data/*.json beside them adds its
		// "state" and "master" parts (objects merged, arrays appended)
		public void Start(int port, string stateFile)
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(stateFile));
			State = JObject.Parse(File.ReadAllText(stateFile));
			Master = JObject.Parse(File.ReadAllText(Path.Combine(dir, "master.json")));
			var merge = new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat };
			if (Directory.Exists(Path.Combine(dir, "data")))
				foreach (string f in Directory.GetFiles(Path.Combine(dir, "data"), "*.json").OrderBy(f => f))
				{
					JObject part = JObject.Parse(File.ReadAllText(f));
					State.Merge(part["state"] ?? new JObject(), merge);
					Master.Merge(part["master"] ?? new JObject(), merge);
				}
			long real = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			SetToday(Today);
			// the seeded players are as of the real today: their day goes on from it; a seeded login stamp of 0 or less
			// counts the seconds before the server's today
			foreach (JObject player in ((JObject)State["players"]).Values())
			{
				player["day_stamp"] = real;
				if ((long?)player["login_stamp"] <= 0) player["login_stamp"] = real + shift + (long)player["login_stamp"];
				Announce((JObject)player["userdata"]);
			}
			// a seeded present's stamp of 0 or less counts the seconds before the server's today
			foreach (JToken present in State["players"].Values().SelectMany(p => p["presents"]).Where(p => (long)p["stamp"] <= 0))
				present["stamp"] = real + shift + (long)present["stamp"];
			// a festival's begin and end count seconds from the real today (the seeded players'): a day setting moves through it
			foreach (JObject theme in Table("eventtheme"))
			{
				theme["begin"] = real + (long)theme["begin"];
				theme["end"] = real + (long)theme["end"];
			}
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
		}

		public void Stop()
		{
			listener.Close();
		}

		public static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public JObject Player(string signIn)
		{
			return State["players"][signIn] as JObject;
		}

		public JObject PlayerByUid(string uid)
		{
			return ((JObject)State["players"]).Properties().Select(p => (JObject)p.Value).FirstOrDefault(p => (string)p["userdata"]["uid"] == uid);
		}

		// the day setting, at the start or while the server runs: the server's clock is the real one moved by whole days
		public void SetToday(string today)
		{
			Today = today;
			shift = string.IsNullOrEmpty(today) ? 0 : 86400L * (today.StartsWith("+") ? int.Parse(today.Substring(1)) : (DateTime.Parse(today).Date - Day(DateTimeOffset.UtcNow.ToUnixTimeSeconds())).Days);
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				threadShift = shift;
				try { Serve(ctx); }
				catch (Exception ex)
				{
					Console.WriteLine(ex);
					ctx.Response.StatusCode = 500;
				}
				ctx.Response.Close();
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			string root = "http://" + ctx.Request.Url.Authority + "/";
			string text = null;
			byte[] bytes = null;
			if (ctx.Request.HttpMethod == "POST")
			{
				using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
					text = Rpc(reader.ReadToEnd());
			}
			else if (path.EndsWith("_AOS.json"))
			{
				text = new JObject { ["url"] = root + "rpc", ["aurl"] = root + "assets/", ["webviewurl"] = root + "webview/", ["appreview"] = 0 }.ToString(Formatting.None);
			}
			else if (path.StartsWith("/assets/"))
			{
				string name = path.Substring(8);
				JObject lists = (JObject)Master["assets"];
				if (lists[name] != null)
					text = lists[name].ToString(Formatting.None);
				else if (name.EndsWith(".Android.unity3d") && lists.Values().Any(l => l["contents"].Any(c => (string)c["name"] + ".Android.unity3d" == name)))
					bytes = Encoding.UTF8.GetBytes("UnityWeb placeholder " + name + "\n" + string.Join("\n", (Master["bundle_assets"]?[name.Substring(0, name.Length - 16)] ?? new JArray()).Values<string>()));
			}
			else if (path.StartsWith("/webview/"))
			{
				text = "<html><body>" + WebUtility.HtmlEncode(path.Substring(9) + ctx.Request.Url.Query) + "</body></html>";
			}
			if (text != null)
				bytes = Encoding.UTF8.GetBytes(text);
			if (bytes == null)
			{
				Console.WriteLine("not found: " + ctx.Request.HttpMethod + " " + path);
				ctx.Response.StatusCode = 404;
				return;
			}
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		// body "appver,a,Base64(cipher(json))" -> Base64(cipher({"id":..,"result":{..}}))
		string Rpc(string body)
		{
			string[] parts = body.Split(new[] { ',' }, 3);
			JObject req = JObject.Parse(cipher.Decrypt(parts[2]).TrimEnd('\0'));
			string method = (string)req["method"];
			JObject result;
			try
			{
				lock (State)
					result = Dispatch(method, req["params"] as JArray ?? new JArray());
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				result = Error("rc_server_error", method + ": " + ex.Message);
			}
			Console.WriteLine(method + " -> " + result["result_code"]["ID"]);
			return cipher.Encrypt(new JObject { ["id"] = req["id"], ["result"] = result }.ToString(Formatting.None));
		}

		JObject Dispatch(string method, JArray prm)
		{
			Func<Call, JObject> handler;
			if (!Methods.TryGetValue(method, out handler))
			{
				Console.WriteLine("unknown method: " + method);
				return Error("rc_unknown_method", "unknown method " + method);
			}
			var call = new Call { Method = method, Params = prm, Data = prm.Count > 4 ? prm[4] : null };
			if (!method.StartsWith("session/mobage/"))
			{
				if (Maintenance != null)
					return Error("rc_maintenance", Maintenance);
				string sid = prm.Count > 1 ? (string)prm[1] : null;
				if (sid == null || !sessions.TryGetValue(sid, out call.Session) || call.Session.SignIn == null)
					return Error("rc_not_login", "ログインしてください");
				call.Player = Player(call.Session.SignIn);
				if (call.Player == null && method != "session/createuserdata")
					return Error("rc_not_login", "ユーザーデータがありません");
			}
			if (call.Player != null)
				Touch(call.Player);
			JObject result = handler(call);
			if (result["result_code"] == null)
				result["result_code"] = Code("rc_normal", "");
			if (call.Player != null && result["userdata"] == null)
				result["userdata"] = call.User.DeepClone();
			return result;
		}

		public static JObject Code(string id, string message)
		{
			return new JObject { ["ID"] = id, ["message"] = message };
		}

		public static JObject Error(string id, string message)
		{
			return new JObject { ["result_code"] = Code(id, message) };
		}

		// the server's clock: the real one moved by the Today setting
		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + threadShift;
		}

		// before each call: AP recovers one point per ap.interval seconds up to ap.maximum; ap.nowtime is the server's clock;
		// the girl's days go on with the server's days (from 4:00); the collection's register notes what the player holds
		void Touch(JObject player)
		{
			long now = Now();
			int days = (Day(now) - Day((long?)player["day_stamp"] ?? now)).Days;
			player["day_stamp"] = now;
			if (days > 0)
				PassDays((JObject)player["userdata"], days);
			JObject ap = (JObject)player["userdata"]["ap"];
			long last = (long?)player["ap_stamp"] ?? now;
			int current = (int)ap["current"], maximum = (int)ap["maximum"], interval = (int)ap["interval"];
			long steps = interval > 0 ? (now - last) / interval : 0;
			if (current + steps >= maximum)
			{
				if (current < maximum)
					ap["current"] = maximum;
				player["ap_stamp"] = now;
			}
			else
			{
				ap["current"] = current + steps;
				player["ap_stamp"] = last + steps * interval;
			}
			ap["nowtime"] = now;
			player["userdata"]["present_count"] = ((JArray)player["presents"]).Count;
			Register(player);
		}

		public JArray Table(string name)
		{
			return Master["tables"][name] as JArray ?? new JArray();
		}

		public static void AddItem(JObject user, int itemId, int num)
		{
			JArray items = (JArray)user["item"];
			JToken item = items.FirstOrDefault(i => (int)i["item_id"] == itemId);
			if (item == null)
				items.Add(new JObject { ["item_id"] = itemId, ["num"] = num });
			else
				item["num"] = (int)item["num"] + num;
		}
	}
}
