// Stand-in for the game's server: the goddess war (themebattle/event/*), its formation (job/musume/updateformation, equip/wear).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterFestival()
		{
			Methods["themebattle/event/info"] = c => new JObject { ["themebattle_event_info_result"] = new JObject {
				["eventTheme_found"] = Festival(), ["eventThemeSlot_found"] = new JArray(Festival()["theme_slot"].Select((s, d) => Slot(d))) } };
			Methods["themebattle/event/matching"] = FestivalMatching;
			Methods["themebattle/event/battle"] = FestivalBattle;
			Methods["themebattle/event/ranking"] = c => new JObject { ["themebattle_event_ranking_result"] = new JObject { ["group_ranking_info"] = new JArray(Ranked().Select(p => new JObject {
				["uid"] = p["userdata"]["uid"], ["name"] = p["userdata"]["name"], ["win_point"] = WinPoint(p), ["leader_job_id"] = LeaderJob(p) })) } };
			Methods["job/musume/updateformation"] = UpdateFormation;
			Methods["equip/wear"] = WearFormation;
		}

		JToken Festival()
		{
			return Table("eventtheme").First();
		}

		// the slot of a day: the theme's slot of that day, its compare params turned by the day
		JObject Slot(int day)
		{
			JToken theme = Festival();
			int[] cp = theme["compare_param"].Values<int>().ToArray();
			int d = day % cp.Length;
			return new JObject { ["ID"] = theme["theme_slot"][day % theme["theme_slot"].Count()]["id"], ["compare_param"] = new JArray(cp.Skip(d).Concat(cp.Take(d))) };
		}

		int FestivalDay()
		{
			return (int)((Now() - (long)Festival()["begin"]) / 86400);
		}

		static int WinPoint(JObject player)
		{
			return (int?)player["festival"]?["win_point"] ?? 0;
		}

		// every player of the state takes part; rank by win points (1 = most), 0 while without points
		JObject[] Ranked()
		{
			return ((JObject)State["players"]).Properties().Select(p => (JObject)p.Value).Where(p => WinPoint(p) > 0).OrderByDescending(WinPoint).ToArray();
		}

		int Rank(JObject player)
		{
			return WinPoint(player) == 0 ? 0 : Ranked().Count(p => WinPoint(p) > WinPoint(player)) + 1;
		}

		// a formation slot's girl: a job girl of the player; an empty slot (or the main girl) is the vacancy npc
		JToken SlotGirl(JObject user, int index)
		{
			string unique = (string)user["formation"][index];
			return user["job_musume"].FirstOrDefault(m => (string)m["musume_unique"] == unique);
		}

		int LeaderJob(JObject player)
		{
			return (int?)SlotGirl((JObject)player["userdata"], 0)?["job_id"] ?? (int)Master["festival"]["vacancy_npc"]["jobid"];
		}

		// params of a slot: its girl's, or the vacancy npc's
		int[] SlotParams(JObject user, int index)
		{
			JToken girl = SlotGirl(user, index);
			if (girl == null)
				return Master["festival"]["vacancy_npc"]["param"].Values<int>().ToArray();
			return GirlParams(girl);
		}

		// params of a girl as the client shows them: base params plus the worn equipment (add × level rate × 1.2 on a recommended job)
		int[] GirlParams(JToken girl)
		{
			int[] p = Enumerable.Range(1, 5).Select(i => (int)girl["param_" + i]).ToArray();
			int jobType = (int?)Table("job").FirstOrDefault(j => (int)j["ID"] == (int)girl["job_id"])?["job_type"] ?? -1;
			foreach (JToken worn in girl["avatar_costume"].Where(a => (int)a["item_id"] != 0))
			{
				JToken row = EquipRow((int)worn["item_id"]);
				if (row == null) continue;
				int rate = (int?)Table("equiplevel").FirstOrDefault(l => (int)l["ID"] == (int)worn["level"])?["riserate"][(int)row["growthtable"]] ?? 0;
				float adjust = row["recommend_job"].Values<int>().Contains(jobType) ? 1.2f : 1.0f;
				for (int i = 0; i < row["add"].Count() && i < 5; i++)
					p[i] += (int)((int)row["add"][i]["num"] * (1.0f + rate / 100.0f) * adjust);
			}
			return p;
		}

		JObject FormationParam(JObject user)
		{
			return new JObject { ["cheer_formation_param"] = new JArray(Enumerable.Range(0, 5).Select(i => new JObject {
				["musume_unique"] = user["formation"][i], ["param"] = new JArray(SlotParams(user, i).Select(v => v.ToString())) })) };
		}

		// themebattle/event/enum: the running festival, the player's points, rank and group (every other player)
		JObject FestivalEnum(Call c)
		{
			JToken theme = Festival();
			long now = Now();
			var none = new JObject { ["ID"] = 0, ["begin_playback"] = 0, ["end_playback"] = 0 };
			return new JObject { ["themebattle_event_enum_result"] = new JObject {
				["eventTheme_found"] = theme, ["event_status"] = (long)theme["begin"] <= now && now <= (long)theme["end"] ? 1 : 0, ["next_info"] = none,
				["vacancy_npc"] = Master["festival"]["vacancy_npc"], ["sd_battle_slot"] = Slot(FestivalDay()), ["event_day_number"] = FestivalDay(),
				["rank"] = Rank(c.Player), ["win_point"] = WinPoint(c.Player), ["cheer_num"] = 0, ["cheer_battlebonus"] = 0,
				["group_info"] = new JArray(Others(c).Select(p => new JObject { ["uid"] = p["userdata"]["uid"], ["name"] = p["userdata"]["name"], ["level"] = p["userdata"]["level"],
					["leader_musume_name"] = SlotGirl((JObject)p["userdata"], 0)?["name"] ?? "", ["leader_job_id"] = LeaderJob(p) })),
				["playback"] = new JObject { ["ID"] = theme["ID"], ["begin_playback"] = OpeningPlayed(c.Player, now), ["end_playback"] = ClosingPlayed(c.Player, theme, now) }, ["previous_playback"] = PreviousFestival(c.Player, now) ?? none },
				["event_formation_param"] = FormationParam(c.User) };
		}

		JObject[] Others(Call c)
		{
			return ((JObject)State["players"]).Properties().Select(p => (JObject)p.Value).Where(p => p != c.Player && (int)p["userdata"]["rank"] >= 2).ToArray();
		}

		// data [theme_id]: the contenders are the other players of the state, each with the job of every formation slot
		JObject FestivalMatching(Call c)
		{
			var list = new JArray();
			foreach (JObject p in Others(c))
			{
				JObject u = (JObject)p["userdata"];
				var m = new JObject { ["rival_uid"] = u["uid"], ["rival_name"] = u["name"], ["rival_level"] = u["level"] };
				for (int i = 0; i < 5; i++)
				{
					m["rival_job" + (i + 1)] = (int?)SlotGirl(u, i)?["job_id"] ?? (int)Master["festival"]["vacancy_npc"]["jobid"];
					m["rival_image" + (i + 1)] = new JArray();
					m["rival_partstype" + (i + 1)] = new JArray();
				}
				list.Add(m);
			}
			return new JObject { ["matchingevent_result"] = new JObject { ["battle_matching_info"] = list }, ["event_formation_param"] = FormationParam(c.User) };
		}

		// data [theme_id, rival_uid]: one ticket (item 1) is spent; slot i of the day compares its param (-1: the sum) of the
		// formation girl at i+1 (the last slot: the leader, 0) with the rival's; the player's param at least the rival's wins it.
		// Each won slot earns its share of the theme's points; a win (half the slots or more) also gives the theme's win items;
		// the points rewards the new points reach go to the present box
		JObject FestivalBattle(Call c)
		{
			JToken theme = Festival();
			JObject rival = Others(c).FirstOrDefault(p => (string)p["userdata"]["uid"] == (string)c.Data[1]);
			if (rival == null || (int)c.Data[0] != (int)theme["ID"])
				return Error("rc_end_themebattle", "対戦相手がいません");
			if (Have(c.User, 1) < 1)
				return Error("rc_item_shortage", "チケットが足りません");
			AddItem(c.User, 1, -1);
			JObject ru = (JObject)rival["userdata"];
			int n = (int)theme["theme_type"];
			int[] cp = Slot(FestivalDay())["compare_param"].Values<int>().ToArray();
			var detail = new JArray();
			var users = new JArray();
			var rivals = new JArray();
			var job = new JObject();
			var rivalJob = new JObject();
			int won = 0;
			for (int i = 0; i < n; i++)
			{
				int slot = i + 1 == n ? 0 : i + 1, p = cp[i];
				int[] mine = SlotParams(c.User, slot), theirs = SlotParams(ru, slot);
				int user = p == -1 ? mine.Sum() : mine[p - 1], other = p == -1 ? theirs.Sum() : theirs[p - 1];
				int result = user >= other ? 1 : 0;
				won += result;
				string unique = (string)SlotGirl(c.User, slot)?["musume_unique"] ?? "npc" + i, rivalUnique = (string)SlotGirl(ru, slot)?["musume_unique"] ?? "rnpc" + i;
				job[unique] = (int?)SlotGirl(c.User, slot)?["job_id"] ?? (int)Master["festival"]["vacancy_npc"]["jobid"];
				rivalJob[rivalUnique] = (int?)SlotGirl(ru, slot)?["job_id"] ?? (int)Master["festival"]["vacancy_npc"]["jobid"];
				users.Add(user);
				rivals.Add(other);
				detail.Add(new JObject { ["param_id"] = p == -1 ? 6 : p, ["user"] = user, ["rival"] = other, ["result"] = result, ["user_npc"] = 0, ["rival_npc"] = 0,
					["user_musume_unique"] = unique, ["rival_musume_unique"] = rivalUnique });
			}
			int outcome = won == n ? 2 : won * 2 >= n ? 1 : 0, add = (int)theme["point"] * won / n;
			var rewards = new JArray();
			if (outcome > 0)
				for (int i = 0; i < theme["win_item_id"].Count(); i++)
				{
					AddItem(c.User, (int)theme["win_item_id"][i], (int)theme["win_item_num"][i]);
					rewards.Add(new JObject { ["item_id"] = theme["win_item_id"][i], ["num"] = theme["win_item_num"][i] });
				}
			if (c.Player["festival"] == null)
				c.Player["festival"] = new JObject { ["win_point"] = 0 };
			int before = WinPoint(c.Player);
			c.Player["festival"]["win_point"] = before + add;
			JArray pointRewards = PointRewards(theme, before, before + add);
			foreach (JToken r in pointRewards)
				AddPresent(c.Player, (int)r["item_id"], (int)r["num"], (string)r["message"]);
			var battle = new JObject { ["tid"] = theme["ID"], ["result"] = outcome, ["win_point"] = WinPoint(c.Player), ["cheer_cnt"] = 0, ["rival_name"] = ru["name"],
				["param"] = users, ["rival_param"] = rivals, ["ability_boost"] = users, ["rival_ability_boost"] = rivals, ["cheer_boost"] = users,
				["image"] = new JArray(), ["result_detail"] = detail, ["job"] = job, ["rival_job"] = rivalJob, ["equip"] = new JArray(), ["rival_equip"] = new JArray() };
			return new JObject { ["eventbattle_result"] = new JObject { ["battle_result"] = battle, ["ability_result"] = new JArray(detail.Select(d => new JObject { ["effect"] = new JArray(new JObject { ["user"] = 0, ["ability_id"] = 0, ["ability_position"] = 0,
				["user_current_param"] = d["user"], ["rival_current_param"] = d["rival"], ["user_result_status"] = new JArray(0, 0, 0, 0), ["rival_result_status"] = new JArray(0, 0, 0, 0) }) })), ["battle_ability"] = new JArray(),
				["other_ability"] = new JArray(), ["rival_battle_ability"] = new JArray(), ["rival_other_ability"] = new JArray(), ["battle_rewards"] = rewards,
				["eventpoint_rewards"] = pointRewards, ["add_win_point"] = add, ["bonus_win_point"] = 0, ["bonus_money"] = 0 } };
		}

		// data [5 uniques ("" = none)]: the goddess-war formation; each one a job girl of the player, none twice
		JObject UpdateFormation(Call c)
		{
			string[] uniques = ((JArray)c.Data).Select(u => (string)u ?? "").Take(5).ToArray();
			if (uniques.Any(u => u != "" && (FindJob(c.User, u) == null || uniques.Count(x => x == u) > 1)))
				return Error("rc_not_musume", "キャラクターがいません");
			var formation = new JArray(uniques.Concat(Enumerable.Repeat("", 5)).Take(5));
			c.User["formation"] = formation;
			c.User["formation_slot"][(int)c.User["formation_current"]]["musume_unique"] = formation.DeepClone();
			return new JObject { ["event_formation_param"] = FormationParam(c.User) };
		}

		// data [5 uniques, 30 costumes]: each named girl wears her six costumes ("" = none)
		JObject WearFormation(Call c)
		{
			string[] data = ((JArray)c.Data).Select(u => (string)u ?? "").ToArray();
			for (int i = 0; i < 5 && i < data.Length; i++)
			{
				JToken girl = c.User["job_musume"].FirstOrDefault(m => (string)m["musume_unique"] == data[i]);
				if (girl == null) continue;
				string[] equips = data.Skip(5 + i * 6).Take(6).ToArray();
				if (equips.Any(e => e != "" && Costume(c.User, e) == null))
					return Error("rc_not_costume", "装備がありません");
				foreach (JToken costume in c.User["costume"].Where(x => (string)x["musume_unique"] == data[i]))
					costume["musume_unique"] = JValue.CreateNull();
				var worn = new JArray();
				foreach (string e in equips)
				{
					JToken costume = Costume(c.User, e);
					if (costume != null)
						costume["musume_unique"] = data[i];
					worn.Add(AvatarCostume(costume));
				}
				girl["avatar_costume"] = worn;
			}
			return new JObject { ["event_formation_param"] = FormationParam(c.User) };
		}
	}
}
