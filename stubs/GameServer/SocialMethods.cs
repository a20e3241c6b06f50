// Stand-in for the game's server: present box, friends, invite codes and serial codes.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterSocial()
		{
			Methods["presentbox/enum"] = c => new JObject { ["presentbox_enum_result"] = new JObject { ["presents"] = c.Player["presents"].DeepClone() } };
			Methods["presentbox/get"] = GetPresents;
			Methods["friend/enum"] = c => new JObject { ["friend_enum_result"] = new JObject { ["friend_userdata"] = new JArray(Friends(c.Player).Select(FriendData)) } };
			Methods["friend/suggestion"] = Suggestion;
			Methods["friend/search"] = SearchFriend;
			Methods["friend/info"] = FriendInfo;
			Methods["friend/request"] = RequestFriend;
			Methods["friend/delete"] = DeleteFriend;
			Methods["invite/enum"] = c => new JObject { ["invite_enum_result"] = InviteEnum(c.Player) };
			Methods["invite/receive"] = ReceiveInvite;
			Methods["invite/done"] = InviteDone;
			Methods["serial/enum"] = c => new JObject { ["serial_enum_result"] = new JObject { ["list_found"] = new JArray(Current(Table("serialVersion"))) } };
			Methods["serial/input"] = InputSerial;
		}

		// data [item_id, present_unique, all_flg]: the present (or all) moved into the items, as far as max_possessions allows
		JObject GetPresents(Call c)
		{
			JArray presents = (JArray)c.Player["presents"];
			JToken[] wanted = (int)c.Data[2] == 1 ? presents.ToArray() : presents.Where(p => (string)p["present_unique"] == (string)c.Data[1]).ToArray();
			var got = new JArray();
			int over = 0;
			foreach (JToken p in wanted)
			{
				JToken row = Table("item").FirstOrDefault(r => (int)r["ID"] == (int)p["item_id"]);
				JToken have = c.User["item"].FirstOrDefault(i => (int)i["item_id"] == (int)p["item_id"]);
				if (row != null && (have == null ? 0 : (int)have["num"]) + (int)p["num"] > (int)row["max_possessions"])
				{
					over++;
					continue;
				}
				AddItem(c.User, (int)p["item_id"], (int)p["num"]);
				p.Remove();
				got.Add(p);
			}
			c.User["present_count"] = presents.Count;
			return new JObject { ["presentbox_get_result"] = new JObject { ["max_over"] = over, ["presents"] = got } };
		}

		static void AddPresent(JObject player, int itemId, int num, string message)
		{
			JArray presents = (JArray)player["presents"];
			int n = presents.Select(p => int.Parse(((string)p["present_unique"]).Split('_').Last())).DefaultIfEmpty(0).Max();
			presents.Add(new JObject { ["present_unique"] = player["userdata"]["uid"] + "_" + (n + 1), ["message"] = message, ["item_id"] = itemId, ["num"] = num, ["stamp"] = Now() });
			player["userdata"]["present_count"] = presents.Count;
		}

		JObject[] Friends(JObject player)
		{
			return player["friends"].Select(u => PlayerByUid((string)u)).Where(p => p != null).ToArray();
		}

		static JObject FriendData(JObject player)
		{
			JObject u = (JObject)player["userdata"];
			JToken musume = u["musume"].FirstOrDefault();
			return new JObject
			{
				["uid"] = u["uid"], ["name"] = u["name"], ["level"] = u["level"], ["stamp"] = player["login_stamp"] ?? 0,
				["job_id"] = musume == null ? 0 : musume["job_id"],
				["costume_ids"] = new JArray(musume == null ? new int[0] : musume["avatar_costume"].Select(a => (int)a["item_id"]).ToArray())
			};
		}

		// players who asked to be friends first, then the others who are not friends yet
		JObject Suggestion(Call c)
		{
			string me = (string)c.User["uid"];
			var others = ((JObject)State["players"]).Properties().Select(p => (JObject)p.Value)
				.Where(p => (string)p["userdata"]["uid"] != me && !c.Player["friends"].Any(f => (string)f == (string)p["userdata"]["uid"]) && p["userdata"]["musume"].Any())
				.OrderBy(p => (c.Player["friend_requests"] ?? new JArray()).Any(r => (string)r == (string)p["userdata"]["uid"]) ? 0 : 1);
			return new JObject { ["friend_suggestion_result"] = new JObject { ["suggestion_userdata"] = new JArray(others.Take(10).Select(FriendData)) } };
		}

		// data [invite code or uid]
		JObject SearchFriend(Call c)
		{
			string key = (string)c.Data[0];
			JObject other = ((JObject)State["players"]).Properties().Select(p => (JObject)p.Value)
				.FirstOrDefault(p => (string)p["userdata"]["invite_code"] == key || (string)p["userdata"]["uid"] == key);
			if (other == null)
				return Error("rc_friend_request_not_find", "プレイヤーが見つかりません");
			if (other == c.Player)
				return Error("rc_friend_search_own", "自分は検索できません");
			JObject u = (JObject)other["userdata"];
			var found = new JObject { ["uid"] = u["uid"], ["name"] = u["name"], ["level"] = u["level"], ["stamp"] = other["login_stamp"] ?? 0, ["ext_friend"] = u["ext_friend"], ["invite_code"] = u["invite_code"] };
			return new JObject { ["friend_search_result"] = new JObject { ["search_userdata"] = found, ["search_musume"] = u["musume"].FirstOrDefault()?.DeepClone() } };
		}

		JObject FriendInfo(Call c)
		{
			JObject other = PlayerByUid((string)c.Data[0]);
			if (other == null)
				return Error("rc_friend_request_not_find", "プレイヤーが見つかりません");
			return new JObject { ["friend_info_result"] = new JObject { ["friend_musume"] = other["userdata"]["musume"].FirstOrDefault()?.DeepClone(), ["friend_userdata"] = FriendData(other) } };
		}

		// data [uid]: a request to the other; when the other asked first, it is accepted and both are friends
		JObject RequestFriend(Call c)
		{
			string me = (string)c.User["uid"], uid = (string)c.Data[0];
			JObject other = PlayerByUid(uid);
			if (other == null || other == c.Player)
				return Error("rc_friend_request_not_find", "プレイヤーが見つかりません");
			if (c.Player["friends"].Any(f => (string)f == uid))
				return new JObject();
			JArray mine = (JArray)(c.Player["friend_requests"] ?? (c.Player["friend_requests"] = new JArray()));
			JToken asked = mine.FirstOrDefault(r => (string)r == uid);
			if (asked == null)
			{
				JArray theirs = (JArray)(other["friend_requests"] ?? (other["friend_requests"] = new JArray()));
				if (!theirs.Any(r => (string)r == me))
					theirs.Add(me);
				return new JObject();
			}
			if (c.Player["friends"].Count() >= 10 + (int)c.User["ext_friend"] || other["friends"].Count() >= 10 + (int)other["userdata"]["ext_friend"])
				return Error("rc_friend_max", "フレンド数が上限です");
			asked.Remove();
			((JArray)c.Player["friends"]).Add(uid);
			((JArray)other["friends"]).Add(me);
			return new JObject();
		}

		JObject DeleteFriend(Call c)
		{
			string me = (string)c.User["uid"], uid = (string)c.Data[0];
			JToken f = c.Player["friends"].FirstOrDefault(x => (string)x == uid);
			if (f == null)
				return Error("rc_friend_delete_not_find", "フレンドではありません");
			f.Remove();
			JObject other = PlayerByUid(uid);
			if (other != null)
				foreach (JToken x in other["friends"].Where(x => (string)x == me).ToArray()) x.Remove();
			return new JObject();
		}

		// master rows whose begin..end holds now
		static JToken[] Current(JArray rows)
		{
			long now = Now();
			return rows.Where(r => (long)r["begin"] <= now && now < (long)r["end"]).Select(r => r.DeepClone()).ToArray();
		}

		JObject InviteEnum(JObject player)
		{
			JToken[] serials = Current(Table("inviteserial"));
			return new JObject
			{
				["invite_num"] = player["invite_num"] ?? 0,
				["input_code"] = string.IsNullOrEmpty((string)player["userdata"]["invite_uid"]) ? 0 : 1,
				["submit_message"] = (long?)player["invite_done_stamp"] != null && Day((long)player["invite_done_stamp"]) == Day(Now()) ? 1 : 0,
				["invitebonusdata_found"] = new JArray(Table("invitebonusdata").Where(r => serials.Any(s => (int)s["ID"] == (int)r["invite_id"])).Select(r => r.DeepClone())),
				["inviteserial_found"] = new JArray(serials)
			};
		}

		JToken[] InviteBonus(int type)
		{
			JToken[] serials = Current(Table("inviteserial"));
			return Table("invitebonusdata").Where(r => (int)r["invite_type"] == type && serials.Any(s => (int)s["ID"] == (int)r["invite_id"])).ToArray();
		}

		// data [invite code]: once a player; the invited one gets the type-1 rewards, the inviter the type-2 rewards of his count
		JObject ReceiveInvite(Call c)
		{
			string code = (string)c.Data[0];
			JObject inviter = ((JObject)State["players"]).Properties().Select(p => (JObject)p.Value).FirstOrDefault(p => (string)p["userdata"]["invite_code"] == code);
			if (inviter == null || inviter == c.Player || !string.IsNullOrEmpty((string)c.User["invite_uid"]))
				return Error("rc_invite_code_notfound", "招待コードが見つかりません");
			c.User["invite_uid"] = inviter["userdata"]["uid"];
			int count = ((int?)inviter["invite_num"] ?? 0) + 1;
			inviter["invite_num"] = count;
			foreach (JToken r in InviteBonus(1))
				AddPresent(c.Player, (int)r["item_id"], (int)r["item_num"], (string)r["invite_title"]);
			foreach (JToken r in InviteBonus(2).Where(r => (int)r["invite_num"] == count || (int)r["loop"] == 1 && count % (int)r["invite_num"] == 0 && count <= (int)r["invite_limit"]))
				AddPresent(inviter, (int)r["item_id"], (int)r["item_num"], (string)r["invite_title"]);
			return new JObject();
		}

		// the invite message was posted: the type-3 reward once a day
		JObject InviteDone(Call c)
		{
			long? last = (long?)c.Player["invite_done_stamp"];
			if (last == null || Day((long)last) != Day(Now()))
				foreach (JToken r in InviteBonus(3))
					AddPresent(c.Player, (int)r["item_id"], (int)r["item_num"], (string)r["invite_title"]);
			c.Player["invite_done_stamp"] = Now();
			return new JObject();
		}

		// data [serial id, code]: the code of that serial row, in its period, once a player; its items go to the present box
		JObject InputSerial(Call c)
		{
			int id = (int)c.Data[0], code = (int)c.Data[1];
			JToken row = Table("serialVersion").FirstOrDefault(r => (int)r["ID"] == id);
			if (row == null || (int)row["code"] != code)
				return Error("rc_serial_code_notfound", "シリアルコードが違います");
			if (!Current(new JArray(row)).Any())
				return Error("rc_serial_code_end", "このシリアルコードの期間は終了しました");
			JArray used = (JArray)(c.Player["serials_used"] ?? (c.Player["serials_used"] = new JArray()));
			if (used.Any(u => (int)u == id))
				return Error("rc_serial_code_used", "このシリアルコードは入力済みです");
			used.Add(id);
			for (int i = 0; i < row["item_id"].Count(); i++)
				AddPresent(c.Player, (int)row["item_id"][i], (int)row["item_num"][i], (string)row["message"]);
			return new JObject();
		}
	}
}
