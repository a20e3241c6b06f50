// Stand-in for the game's server: goddess-war cheers (cheer/*) and the AP campaign (themebattle/quest/*).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterCheer()
		{
			Methods["cheer/enum"] = c => new JObject { ["cheer_enum_result"] = CheerEnum(c.Player, (int)c.Data[0] == 1) };
			Methods["cheer/accept"] = CheerAccept;
			Methods["themebattle/quest/enum"] = QuestEnum;
			Methods["themebattle/quest/matching"] = c => new JObject { ["matchingquest_result"] = new JObject {
				["growthTheme_found"] = QuestTheme().DeepClone(), ["npc_data"] = Rival(QuestTheme()) } };
			Methods["themebattle/quest/battle"] = QuestBattle;
		}

		// the cheer requests the player received; accept-only gives those the player has answered
		static JObject CheerEnum(JObject player, bool acceptOnly)
		{
			JToken[] cheers = ((JArray)player["cheers"] ?? new JArray()).ToArray();
			return new JObject { ["cheer_datas"] = new JArray(cheers.Where(x => !acceptOnly || (int)x["is_accept"] == 1).Select(x => x.DeepClone())),
				["accpet_total_num"] = cheers.Count(x => (int)x["is_accept"] == 1) };
		}

		// data [tid_unique, from_uid]: one cheer ticket (501) answers the request; the stamp rewards of the running
		// festival's phase whose count is reached go to the present box
		JObject CheerAccept(Call c)
		{
			JToken cheer = ((JArray)c.Player["cheers"] ?? new JArray()).FirstOrDefault(x => (string)x["tid_unique"] == (string)c.Data[0] && (string)x["uid"] == (string)c.Data[1]);
			if (cheer == null || (int)cheer["is_accept"] == 1)
				return Error("rc_server_error", "応援できません");
			if (Have(c.User, 501) < 1)
				return Error("rc_item_shortage", "応援チケットが足りません");
			AddItem(c.User, 501, -1);
			cheer["is_accept"] = 1;
			JObject list = CheerEnum(c.Player, false);
			int phase = (int?)Table("eventtheme").FirstOrDefault()?["phase"] ?? 0;
			var got = new JArray();
			foreach (JToken r in Table("eventstampreward").Where(r => (int)r["phase"] == phase && (int)r["needstamp"] == (int)list["accpet_total_num"]))
			{
				AddPresent(c.Player, (int)r["itemid"], (int)r["itemcnt"], "応援報酬");
				got.Add(new JObject { ["item_id"] = r["itemid"], ["num"] = r["itemcnt"] });
			}
			return new JObject { ["cheer_accept_result"] = new JObject { ["has_reward_present"] = got.Count > 0 ? 1 : 0, ["reward_present_items"] = got },
				["cheer_enum_result"] = list };
		}

		// the running campaign (apcampaign row in its period)
		JToken Campaign()
		{
			return Table("apcampaign").First(r => (long)r["begin"] <= Now() && Now() <= (long)r["end"]);
		}

		JToken QuestTheme()
		{
			return Table("questTheme").First(t => (int)t["ID"] == (int)Campaign()["growththeme_id"]);
		}

		JObject QuestRecord(JObject player)
		{
			string id = (string)Campaign()["ID"];
			if (player["apcampaign"] == null)
				player["apcampaign"] = new JObject();
			if (player["apcampaign"][id] == null)
				player["apcampaign"][id] = new JObject { ["win_cnt"] = 0, ["perfect_win_cnt"] = 0, ["rewarded"] = new JArray() };
			return (JObject)player["apcampaign"][id];
		}

		JObject QuestEnum(Call c)
		{
			JToken campaign = Campaign();
			JObject record = QuestRecord(c.Player);
			JToken[] rewards = Table("apreward").Where(r => (int)r["campaign_id"] == (int)campaign["ID"]).OrderBy(r => (int)r["ID"]).ToArray();
			JToken next = rewards.FirstOrDefault(r => !record["rewarded"].Values<int>().Contains((int)r["ID"]))
				?? new JObject { ["ID"] = (int)rewards.Last()["ID"] + 1, ["campaign_id"] = campaign["ID"], ["reward_id"] = 0, ["reward_num"] = 0, ["theme_win"] = 0, ["theme_perfect"] = 0 };
			return new JObject { ["themebattle_quest_enum_result"] = new JObject {
				["apcampaign_found"] = campaign.DeepClone(), ["apreward_found"] = new JArray(rewards.Select(r => r.DeepClone())),
				["record"] = new JObject { ["win_cnt"] = record["win_cnt"], ["perfect_win_cnt"] = record["perfect_win_cnt"] },
				["next_apreward"] = next.DeepClone(), ["event_jobst"] = Table("event_jobst").First(j => (int)j["ID"] == (int)campaign["ID"]).DeepClone(),
				["ap_achievement"] = new JObject { ["ID"] = campaign["ID"], ["clear_point"] = record["rewarded"].Count() } } };
		}

		// data [null]: the theme's em tickets (994) are spent; each compared param of the girl (equipment worn) against the
		// rival's, two of three won is a win (all a perfect win); a win adds the theme's money and counts for the campaign,
		// whose rewards reached go to the present box
		JObject QuestBattle(Call c)
		{
			JToken theme = QuestTheme();
			if (Have(c.User, 994) < (int)theme["em"])
				return Error("rc_item_shortage", "チケットが足りません");
			AddItem(c.User, 994, -(int)theme["em"]);
			JObject musume = (JObject)c.User["musume"][0], rival = Rival(theme);
			string unique = (string)musume["musume_unique"], rivalUnique = "npc" + rival["jobid"];
			int[] ps = theme["compare_param"].Values<int>().ToArray();
			int[] worn = GirlParams(musume), users = ps.Select(p => worn[p - 1]).ToArray(), rivals = ps.Select(p => (int)rival["param"][p - 1]).ToArray();
			var detail = new JArray(ps.Select((p, i) => new JObject { ["param_id"] = p, ["user"] = users[i], ["rival"] = rivals[i], ["result"] = users[i] >= rivals[i] ? 1 : 0,
				["user_npc"] = 0, ["rival_npc"] = 1, ["user_musume_unique"] = unique, ["rival_musume_unique"] = rivalUnique }));
			int won = users.Where((u, i) => u >= rivals[i]).Count();
			int outcome = won == ps.Length ? 2 : won * 2 >= ps.Length ? 1 : 0;
			var reward = new JArray();
			var apreward = new JArray();
			if (outcome > 0)
			{
				reward.Add(new JObject { ["item_id"] = 999, ["num"] = theme["money"] });
				AddItem(c.User, 999, (int)theme["money"]);
				JObject record = QuestRecord(c.Player);
				record["win_cnt"] = (int)record["win_cnt"] + 1;
				if (outcome == 2)
					record["perfect_win_cnt"] = (int)record["perfect_win_cnt"] + 1;
				foreach (JToken r in Table("apreward").Where(r => (int)r["campaign_id"] == (int)Campaign()["ID"] && !record["rewarded"].Values<int>().Contains((int)r["ID"])
					&& (int)r["theme_win"] <= (int)record["win_cnt"] && (int)r["theme_perfect"] <= (int)record["perfect_win_cnt"]))
				{
					((JArray)record["rewarded"]).Add(r["ID"]);
					AddPresent(c.Player, (int)r["reward_id"], (int)r["reward_num"], "キャンペーン報酬");
					apreward.Add(new JObject { ["reward_id"] = r["reward_id"], ["reward_num"] = r["reward_num"] });
				}
			}
			var battle = new JObject { ["tid"] = theme["ID"], ["result"] = outcome, ["win_point"] = won, ["cheer_cnt"] = 0, ["rival_name"] = rival["name"],
				["param"] = new JArray(users), ["rival_param"] = new JArray(rivals), ["ability_boost"] = new JArray(users), ["rival_ability_boost"] = new JArray(rivals),
				["image"] = new JArray(), ["cheer_boost"] = new JArray(), ["reward"] = reward, ["result_detail"] = detail,
				["job"] = new JObject { [unique] = musume["job_id"] }, ["rival_job"] = new JObject { [rivalUnique] = rival["jobid"] }, ["equip"] = new JArray(), ["rival_equip"] = new JArray() };
			return new JObject { ["questbattle_result"] = new JObject { ["battle_result"] = battle, ["battle_ability"] = new JArray(), ["apreward"] = apreward } };
		}
	}
}
