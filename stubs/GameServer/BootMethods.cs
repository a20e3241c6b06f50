// Stand-in for the game's server: the methods of the boot sequence (sign-in, player, girl, master data, tutorial step).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		// every reply also carries result_code and the player's whole userdata (Dispatch adds them)
		void RegisterBoot()
		{
			Methods["session/mobage/oauth2pass1"] = OAuthPass1;
			Methods["session/mobage/oauth2pass2"] = OAuthPass2;
			Methods["session/createuserdata"] = CreateUserData;
			Methods["user/login"] = Login;
			Methods["user/setname"] = c => { c.User["name"] = (string)c.Data[0]; return new JObject(); };
			Methods["user/tutorialstep"] = c => { TutorialStep(c, 0); return new JObject(); };
			Methods["user/loaddata"] = c => TutorialTables(c, new JObject { ["building_enum_result"] = new JObject { ["info"] = c.Player["buildings"].DeepClone() } });
			Methods["job/musume/enum"] = c => new JObject();
			Methods["staticdata/enumerate"] = StaticData;
			Methods["rebirth/enum"] = c => new JObject { ["girl_id_enum_result"] = c.Player["girl_ids"].DeepClone() };
			Methods["rebirth/setname"] = CreateMusume;
			Methods["talkevent/getscript_without_musume"] = c => new JObject { ["raw_adventuredata"] = Talk((string)c.Data[0]) };
			Methods["talkevent/bulkload"] = c => new JObject { ["talkdata_bulk"] = new JArray(c.Data.Select(id => new JObject { ["id"] = id, ["data"] = Talk((string)id) })) };
			Methods["maintenance/status"] = c => new JObject();
		}

		// plain params []: a request token (handed to MobageAuth.authorizeToken as uid) and a session id
		JObject OAuthPass1(Call c)
		{
			var session = new Session { Token = "tk" + Guid.NewGuid().ToString("N") };
			string sid = Guid.NewGuid().ToString("N");
			sessions[sid] = session;
			return new JObject { ["uid"] = session.Token, ["sid"] = sid };
		}

		// plain params [verifier, sid]; the Mobage stand-in's verifier is "verifier-<sign-in id>-<token>"
		JObject OAuthPass2(Call c)
		{
			string verifier = (string)c.Params[0], sid = (string)c.Params[1];
			Session session;
			if (verifier == null || sid == null || !sessions.TryGetValue(sid, out session) || !verifier.StartsWith("verifier-") || !verifier.EndsWith("-" + session.Token))
				return Error("rc_not_login", "認証に失敗しました");
			session.SignIn = verifier.Substring(9, verifier.Length - 10 - session.Token.Length);
			JObject player = Player(session.SignIn);
			return new JObject { ["uid"] = player == null ? "new" : player["userdata"]["uid"], ["sid"] = sid };
		}

		// a sign-in id the state does not hold: a new player from the template, no name, tutorial step 0
		JObject CreateUserData(Call c)
		{
			if (c.Player == null)
			{
				c.Player = (JObject)State["new_player"].DeepClone();
				int uid = ((JObject)State["players"]).Properties().Select(p => int.Parse((string)p.Value["userdata"]["uid"])).DefaultIfEmpty(100000000).Max() + 1;
				c.User["uid"] = uid.ToString();
				c.User["invite_code"] = "I" + uid;
				c.User["stamp_born"] = Now();
				State["players"][c.Session.SignIn] = c.Player;
				Touch(c.Player);
			}
			return new JObject { ["uid"] = c.User["uid"], ["sid"] = c.Params[1] };
		}

		// login of the day: stamp_login is the previous login; the first login of a day (from 4:00) after the tutorial gives the login bonus
		JObject Login(Call c)
		{
			JObject user = c.User;
			long now = Now(), last = (long?)c.Player["login_stamp"] ?? 0;
			user["stamp_login"] = last;
			c.Player["login_stamp"] = now;
			if ((int)user["tutorial_step"] >= CONSTPARAM.DEF_TUTORIAL.END_STEP && Day(now) != Day(last))
			{
				int girl = user["musume"].Any() ? (int)user["musume"][0]["girl_id"] : 1;
				JToken[] rows = Table("loginbonus").Where(r => (int)r["character"] == girl).ToArray();
				int count = (int)user["loginbonus_count"] + 1;
				user["loginbonus_count"] = count;
				if (rows.Length > 0)
					AddItem(user, (int)rows[(count - 1) % rows.Length]["item_id"], (int)rows[(count - 1) % rows.Length]["item_num"]);
			}
			string rc = "rc_normal";
			if (string.IsNullOrEmpty((string)user["name"]))
				rc = "rc_not_playername";
			else if (!user["musume"].Any())
				rc = "rc_not_musume";
			else if (user["musume"].Any() && string.IsNullOrEmpty((string)user["musume"][0]["name"]))
				rc = "rc_not_musume_name";
			return new JObject { ["result_code"] = Code(rc, "") };
		}

		JToken Talk(string id)
		{
			return (Master["talk"][id] ?? Master["talk"]["default"]).DeepClone();
		}

		static DateTime Day(long stamp)
		{
			return DateTimeOffset.FromUnixTimeSeconds(stamp - 4 * 3600).LocalDateTime.Date;
		}

		// data [table names]: one key per table, named as the DATAPOOL field
		JObject StaticData(Call c)
		{
			var result = new JObject();
			foreach (string name in c.Data.Values<string>().Where(n => !string.IsNullOrEmpty(n)))
				result[name == "loginbonus" ? "sd_login_bonus" : name == "vhshelp" ? "sd_help" : "sd_" + name] = Table(name).DeepClone();
			return result;
		}

		// data [name] or [name, girl_id]: the player's girl, on the character's first job, on her day 0
		JObject CreateMusume(Call c)
		{
			JObject user = c.User;
			int girl = c.Data.Count() > 1 ? (int)c.Data[1] : 1;
			JToken chara = Table("character").FirstOrDefault(r => (int)r["ID"] == girl);
			if (chara == null)
				return Error("rc_not_musume", "キャラクターがいません");
			JObject musume = (JObject)State["new_musume"].DeepClone();
			int n = (int?)c.Player["musume_count"] ?? 0;
			c.Player["musume_count"] = n + 1;
			musume["musume_unique"] = "m" + user["uid"] + "_" + (n + 1);
			musume["uid"] = user["uid"];
			musume["name"] = (string)c.Data[0];
			musume["girl_id"] = girl;
			musume["job_id"] = chara["jobid"];
			user["musume"] = new JArray(musume);
			if (string.IsNullOrEmpty((string)user["formation"][0]))	// the first girl leads the goddess-war formation
			{
				user["formation"][0] = musume["musume_unique"];
				user["formation_slot"][(int)user["formation_current"]]["musume_unique"][0] = musume["musume_unique"];
			}
			user["new_selection"]["character"] = new JArray();
			Announce(user);
			return new JObject();
		}
	}
}
