// Stand-in for the game's server: the sub-menu's methods (options, grade, items and skill sale, collection, help).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterMenu()
		{
			Methods["user/setoptions"] = SetOptions;
			Methods["item/skill/sale"] = SkillSale;
			Methods["user/grade"] = c => new JObject { ["user_grade_result"] = c.Player["grade"]?.DeepClone() ?? JObject.FromObject(new {
				growth_total_win = 0, growth_total_lose = 0, event_total_win = 0, event_total_lose = 0, max_score = 0,
				max_rank = new { theme_name = "", rank = 0 }, max_win_point = new { theme_name = "", win_point = 0 } }) };
			Methods["library/enum"] = c => new JObject { ["library_enum_result"] = new JObject {
				["register_job"] = new JArray(Register(c.Player)["job"].Select(id => new JObject { ["id"] = id })),
				["register_costume"] = new JArray(Register(c.Player)["costume"].Select(id => new JObject { ["id"] = id })) } };
		}

		// the collection's register: every job (of the graduates) and costume the player has held, noted before each call
		static JObject Register(JObject player)
		{
			JObject register = (JObject)(player["register"] ?? (player["register"] = new JObject { ["job"] = new JArray(), ["costume"] = new JArray() }));
			Note((JArray)register["job"], player["userdata"]["job_musume"].Select(j => (int)j["job_id"]));
			Note((JArray)register["costume"], player["userdata"]["costume"].Select(e => (int)e["item_id"]));
			return register;
		}

		static void Note(JArray register, System.Collections.Generic.IEnumerable<int> held)
		{
			foreach (int id in held.Distinct().Except(register.Values<int>()).ToList())
				register.Add(id);
		}

		// data [item ids as strings], one a skill: each leaves the player's skills (userdata.puzzle) for money by its rarity
		JObject SkillSale(Call c)
		{
			int[] price = { 0, 100, 300, 500, 1000, 3000 };
			var ids = c.Data.Select(d => int.Parse((string)d)).GroupBy(id => id).ToList();
			var skills = ids.Select(g => c.User["puzzle"].FirstOrDefault(p => (int)p["item_id"] == g.Key)).ToList();
			if (ids.Where((g, i) => skills[i] == null || (int)skills[i]["num"] < g.Count()).Any())
				return Error("rc_not_item", "スキルがありません");
			int money = 0;
			for (int i = 0; i < ids.Count; i++)
			{
				skills[i]["num"] = (int)skills[i]["num"] - ids[i].Count();
				if ((int)skills[i]["num"] == 0)
					skills[i].Remove();
				JToken item = Table("item").FirstOrDefault(r => (int)r["ID"] == ids[i].Key);
				money += price[Math.Min((int?)item?["puzzlerare"] ?? 0, 5)] * ids[i].Count();
			}
			AddItem(c.User, 999, money);
			return new JObject { ["item_skill_sale_result"] = new JObject { ["reward"] = new JArray(new JObject { ["item_id"] = 999, ["num"] = money }) } };
		}

		// data [bgm, se, voice, push_ap, push_cheer, push_info, push_return]: the sound options are kept beside the
		// player, the notification options in userdata (options_push_*)
		JObject SetOptions(Call c)
		{
			string[] push = { "ap", "cheer", "info", "return" };
			c.Player["options_sound"] = new JArray(c.Data.Take(3));
			for (int i = 0; i < push.Length; i++)
				c.User["options_push_" + push[i]] = (int)c.Data[i + 3];
			return new JObject();
		}
	}
}
