// Stand-in for the game's server: a festival's opening and closing shown once (playback), its ranking rewards (themebattle/event/get_ranking_reward).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterFestivalReward()
		{
			Methods["themebattle/event/get_ranking_reward"] = RankingReward;
		}

		JObject FestivalRecord(JObject player)
		{
			if (player["festival"] == null)
				player["festival"] = new JObject { ["win_point"] = 0 };
			return (JObject)player["festival"];
		}

		// when the player saw the running festival's opening: 0 until then; the answer that shows it (no closing before it) records now
		long OpeningPlayed(JObject player, long now)
		{
			JObject f = FestivalRecord(player);
			long at = (long?)f["begin_playback"] ?? 0;
			if (at == 0 && ((long?)f["previous"]?["end_playback"] ?? 1) != 0)
				f["begin_playback"] = now;
			return at;
		}

		// when the player saw the festival's closing: 0 until then; the answer that shows it (past the festival's end, no other closing before it) records now;
		// a player without points has no closing (it shows a rank from 1)
		long ClosingPlayed(JObject player, JToken theme, long now)
		{
			JObject f = FestivalRecord(player);
			long at = (long?)f["end_playback"] ?? (WinPoint(player) > 0 ? 0 : 1);
			if (at == 0 && now > (long)theme["end"] && ((long?)f["previous"]?["end_playback"] ?? 1) != 0)
				f["end_playback"] = now;
			return at;
		}

		// the player's last ended festival (ID, rank, win_point, end_playback): its closing shows while end_playback is 0, once
		JObject PreviousFestival(JObject player, long now)
		{
			JObject previous = (JObject)FestivalRecord(player)["previous"];
			if (previous == null)
				return null;
			JObject answer = new JObject { ["ID"] = previous["ID"], ["begin_playback"] = previous["begin_playback"] ?? 0, ["end_playback"] = previous["end_playback"] ?? 0 };
			previous["end_playback"] = (long?)previous["end_playback"] ?? 0;
			if ((long)previous["end_playback"] == 0)
				previous["end_playback"] = now;
			return answer;
		}

		// data [theme_id]: the player's rank and points in that festival (the last ended one, or the running one) and the
		// group-ranking rewards of the theme's phase for that rank, given into the items the first time; the points rewards
		// its points reached (given by the battles) are listed
		JObject RankingReward(Call c)
		{
			int id = (int)c.Data[0];
			JToken theme = Table("eventtheme").FirstOrDefault(t => (int)t["ID"] == id);
			if (theme == null)
				return Error("rc_end_themebattle", "お祭りがありません");
			JObject f = FestivalRecord(c.Player);
			JObject record = f["previous"] != null && (int)f["previous"]["ID"] == id ? (JObject)f["previous"] : f;
			int rank = record == f ? Rank(c.Player) : (int)record["rank"], point = record == f ? WinPoint(c.Player) : (int)record["win_point"];
			var rewards = new JArray(Table("grouprankingreward").Where(r => (int)r["phase"] == (int)theme["phase"] && (int)r["start"] <= rank && rank <= (int)r["end"])
				.SelectMany(r => r["item"]).Select(i => new JObject { ["item_id"] = i["id"], ["num"] = i["cnt"] }));
			JObject given = (JObject)(f["rewarded"] ?? (f["rewarded"] = new JObject()));
			if (given[id.ToString()] == null)
			{
				foreach (JToken r in rewards)
					AddItem(c.User, (int)r["item_id"], (int)r["num"]);
				given[id.ToString()] = 1;
			}
			return new JObject { ["themebattle_ranking_reward_result"] = new JObject { ["rewards"] = rewards, ["eventpoint_rewards"] = PointRewards(theme, 0, point), ["rank"] = rank, ["win_point"] = point } };
		}

		// the points rewards (eventpointreward of the theme's phase) whose needpoint lies in (from, to]: one entry an item
		JArray PointRewards(JToken theme, int from, int to)
		{
			return new JArray(Table("eventpointreward").Where(r => (int)r["phase"] == (int)theme["phase"] && from < (int)r["needpoint"] && (int)r["needpoint"] <= to)
				.OrderBy(r => (int)r["needpoint"]).SelectMany(r => r["itemid"].Select((id, i) => new JObject {
					["needpoint"] = r["needpoint"], ["item_id"] = id, ["num"] = r["itemcnt"][i], ["message"] = r["needpoint"] + "Pt達成報酬" })));
		}
	}
}
