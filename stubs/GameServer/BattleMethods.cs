// Stand-in for the game's server: theme battles (themebattle/turn/*) and missions (achievement/*).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterBattle()
		{
			Methods["themebattle/turn/enum"] = TurnEnum;
			Methods["themebattle/turn/battle"] = TurnBattle;
			Methods["achievement/enum"] = c => new JObject { ["achievement_enum_result"] = Achievements(c.Player) };
			Methods["achievement/info"] = AchievementInfo;
			Methods["achievement/get"] = AchievementGet;
		}

		// a new day of the server: the girl's day goes on by the days passed (after day 20 she graduates) with the day's notice
		void PassDays(JObject user, int days)
		{
			foreach (JToken musume in user["musume"])
				musume["days"] = (int)musume["days"] + days;
			Announce(user);
		}

		// the girl's day (after the tutorial): its talk events (DayTalks) and theme battle: master battle_days are the days of a
		// battle; on one of them a talk event of type 12 (the battle today), before it one of type 11 whose life is that day
		// (life - turn days to go)
		void Announce(JObject user)
		{
			if (InTutorial(user) || !user["musume"].Any())
				return;	// the tutorial's battle days and talks come with its steps
			JArray talk = DayTalks(user);
			int day = (int)user["musume"][0]["days"];
			int next = Master["battle_days"].Values<int>().Where(d => d >= day).DefaultIfEmpty(-1).Min();
			if (next >= 0)
				talk.Add(new JObject { ["type"] = next == day ? 12 : 11, ["talk_id"] = "0", ["turn"] = day, ["life"] = next });
		}

		// the rival of a theme: the first npc of its npc_type (name from npcList, params from npc)
		JObject Rival(JToken theme)
		{
			JToken list = Table("npcList").First(r => (int)r["npc_type"] == (int)theme["npc_type"]);
			JToken npc = Table("npc").First(r => (int)r["ID"] == (int)list["npc_id"][0]);
			return new JObject { ["name"] = list["player_name"], ["param"] = npc["param"], ["graID"] = npc["graID"], ["minichara_gra"] = npc["minichara_gra"], ["jobid"] = npc["jobid"] };
		}

		JObject TurnEnum(Call c)
		{
			JArray themes = new JArray(Table("growthTheme").Where(t => !TutorialRow(t)));
			return new JObject { ["themebattle_turn_enum_result"] = new JObject {
				["growthTheme_found"] = themes.DeepClone(),
				["growth_npc_data"] = new JArray(themes.Select(t => Rival(t))) } };
		}

		// data [theme_id(, step)]: each compared param of the girl against the rival's; two of three won is a win
		// (all three a perfect win) with the params as the client shows them (equipment worn); a win adds the theme's money,
		// equipment points, rewards and param change, a loss its lose reward; today's battle is over
		JObject TurnBattle(Call c)
		{
			JToken theme = Table("growthTheme").FirstOrDefault(t => (int)t["ID"] == (int)c.Data[0]);
			if (theme == null)
				return Error("rc_end_themebattle", "大会がありません");
			JObject musume = (JObject)c.User["musume"][0], rival = Rival(theme);
			string unique = (string)musume["musume_unique"], rivalUnique = "npc" + rival["jobid"];
			int[] worn = GirlParams(musume);
			var detail = new JArray();
			int won = 0;
			foreach (int p in theme["compare_param"].Values<int>())
			{
				int user = worn[p - 1], other = (int)rival["param"][p - 1];
				int result = user >= other ? 1 : 0;
				won += result;
				detail.Add(new JObject { ["param_id"] = p, ["user"] = user, ["rival"] = other, ["result"] = result, ["user_npc"] = 0, ["rival_npc"] = 1,
					["user_musume_unique"] = unique, ["rival_musume_unique"] = rivalUnique });
			}
			int outcome = won == detail.Count ? 2 : won * 2 >= detail.Count ? 1 : 0;
			var reward = new JArray();
			if (outcome > 0)
			{
				AdvanceMissions(c.Player, CONSTPARAM.DEF_mission.category_theme, 1);
				reward.Add(new JObject { ["item_id"] = 999, ["num"] = theme["money"] });
				reward.Add(new JObject { ["item_id"] = 998, ["num"] = theme["equip_point"] });
				foreach (JToken r in theme["reward"].Where(r => (int)r["id"] != 0 && new System.Random().Next(10000) < (int)r["rate"]))
					reward.Add(new JObject { ["item_id"] = r["id"], ["num"] = r["cnt"] });
				foreach (JToken ch in theme["change"])
					musume["param_" + ch["param"]] = (int)musume["param_" + ch["param"]] + (int)ch["num"];
			}
			else if ((int)theme["lose_reward"]["id"] != 0)
				reward.Add(new JObject { ["item_id"] = theme["lose_reward"]["id"], ["num"] = theme["lose_reward"]["cnt"] });
			foreach (JObject r in reward)
				AddItem(c.User, (int)r["item_id"], (int)r["num"]);
			JArray talk = (JArray)c.User["talkevent"];
			foreach (JToken t in talk.Where(t => (int)t["type"] == 12 && (int)t["turn"] == (int)musume["days"]).ToList())
				t.Remove();
			TutorialStep(c, 1);
			int[] users = detail.Select(d => (int)d["user"]).ToArray(), rivals = detail.Select(d => (int)d["rival"]).ToArray();
			var battle = new JObject { ["tid"] = theme["ID"], ["result"] = outcome, ["win_point"] = won, ["cheer_cnt"] = 0, ["rival_name"] = rival["name"],
				["param"] = new JArray(users), ["rival_param"] = new JArray(rivals), ["ability_boost"] = new JArray(users), ["rival_ability_boost"] = new JArray(rivals),
				["image"] = new JArray(), ["cheer_boost"] = new JArray(), ["reward"] = reward, ["result_detail"] = detail,
				["job"] = new JObject { [unique] = musume["job_id"] }, ["rival_job"] = new JObject { [rivalUnique] = rival["jobid"] }, ["equip"] = new JArray(), ["rival_equip"] = new JArray() };
			return new JObject { ["turnbattle_result"] = new JObject { ["battle_result"] = battle, ["battle_ability"] = new JArray() } };
		}

		// the player's missions: status by mission id (0 running, 1 cleared, 2 received) and the ones not yet looked at
		JObject Achievements(JObject player)
		{
			if (player["achievement"] == null)
			{
				player["achievement"] = new JObject { ["daily_status"] = new JObject(), ["total_status"] = new JObject() };
				player["new_mission"] = new JArray();
			}
			JArray missions = Table("mission");
			foreach (JToken m in missions)
			{
				JObject status = (JObject)player["achievement"][(int)m["mission_type"] == 1 ? "daily_status" : "total_status"];
				if (status[(string)m["ID"]] == null)
					status[(string)m["ID"]] = 0;
			}
			return new JObject { ["mission_found"] = missions.DeepClone(), ["new_mission"] = player["new_mission"].DeepClone(), ["achievement"] = player["achievement"].DeepClone() };
		}

		// data [mission_id]: the mission is looked at (no longer new)
		JObject AchievementInfo(Call c)
		{
			Achievements(c.Player);
			foreach (JToken id in c.Player["new_mission"].Where(id => (string)id == c.Data[0].ToString()).ToList())
				id.Remove();
			return new JObject { ["achievement_enum_result"] = Achievements(c.Player) };
		}

		// data [mission_id]: a cleared mission gives its reward (items to the present box, a building to the town) and is received
		JObject AchievementGet(Call c)
		{
			Achievements(c.Player);
			JToken mission = Table("mission").FirstOrDefault(m => (int)m["ID"] == (int)c.Data[0]);
			JObject status = mission == null ? null : (JObject)c.Player["achievement"][(int)mission["mission_type"] == 1 ? "daily_status" : "total_status"];
			if (mission == null || (int)status[(string)mission["ID"]] != 1)
				return Error("rc_server_error", "ミッションを達成していません");
			status[(string)mission["ID"]] = 2;
			int[] ids = mission["rewardID"].Values<int>().Where(i => i != 0).ToArray();
			for (int i = 0; i < ids.Length; i++)
			{
				if ((int)mission["reward_type"][0] == 1)
					AddPresent(c.Player, ids[i], (int)mission["reward_count"][i], (string)mission["mission_title"]);
				else if ((int)mission["reward_type"][0] == 2 && !c.Player["buildings"].Any(b => (int)b["building_id"] == ids[i]))
					((JArray)c.Player["buildings"]).Add(new JObject { ["building_id"] = ids[i], ["exp"] = 0 });
			}
			return new JObject { ["achievement_get_result"] = new JObject { ["achievement_reward"] = new JArray(ids.Select(i => new JObject { ["rewardID"] = i })), ["adventure"] = mission["adventure"] },
				["achievement_enum_result"] = Achievements(c.Player) };
		}

		// the player did what missions of a category count (DEF_mission.category_*; link_id: the building of a building-level
		// mission): count_type 2 adds n to the mission's count, 1 sets it (the level reached); a running mission whose count
		// reaches clear_point[0] is cleared and new
		void AdvanceMissions(JObject player, int category, int n, int link = 0)
		{
			Achievements(player);
			JObject counts = (JObject)(player["mission_count"] ?? (player["mission_count"] = new JObject()));
			foreach (JToken m in Table("mission").Where(m => (int)m["clear_category"] == category && (int)m["link_id"] == link))
			{
				string id = (string)m["ID"];
				JObject status = (JObject)player["achievement"][(int)m["mission_type"] == 1 ? "daily_status" : "total_status"];
				counts[id] = (int)m["count_type"] == CONSTPARAM.DEF_mission.count_type_total ? n : ((int?)counts[id] ?? 0) + n;
				if ((int)status[id] != CONSTPARAM.DEF_mission.status_running || (int)counts[id] < (int)m["clear_point"][0])
					continue;
				status[id] = CONSTPARAM.DEF_mission.status_cleared;
				if (!player["new_mission"].Any(x => (string)x == id))
					((JArray)player["new_mission"]).Add(id);
			}
		}

		// parttimejob/enum's next_achievement: the building's level mission not yet received {ID, clear_buildinglevel} (ID 0: none)
		JObject NextAchievement(JObject player, int building)
		{
			Achievements(player);
			JToken m = Table("mission").FirstOrDefault(r => (int)r["clear_category"] == CONSTPARAM.DEF_mission.category_buildinglevel && (int)r["link_id"] == building
				&& (int)player["achievement"]["total_status"][(string)r["ID"]] != CONSTPARAM.DEF_mission.status_received);
			return new JObject { ["ID"] = m?["ID"] ?? 0, ["clear_buildinglevel"] = m?["clear_point"][0] ?? 0 };
		}
	}
}
