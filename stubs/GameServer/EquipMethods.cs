// Stand-in for the game's server: equipment methods (wear, grow, limit break, sale of costumes).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterEquip()
		{
			Methods["equip/wear_tutorialstep"] = WearTutorialStep;
			Methods["equip/grow"] = c => Grow(c, false);
			Methods["equip/limit"] = c => Grow(c, true);
			Methods["costume/sale"] = SaleCostume;
		}

		JToken Costume(JObject user, string unique)
		{
			return user["costume"].FirstOrDefault(x => (string)x["costume_unique"] == unique);
		}

		JToken EquipRow(int itemId)
		{
			return Table("equip").FirstOrDefault(r => (int)r["ID"] == itemId);
		}

		// data [step (0 outside the tutorial), musume_unique, e0..e5]: the girl wears those six costumes ("" = none)
		JObject WearTutorialStep(Call c)
		{
			JArray data = (JArray)c.Data;
			JToken musume = c.User["musume"].Concat(c.User["job_musume"]).FirstOrDefault(m => (string)m["musume_unique"] == (string)data[1]);
			if (musume == null)
				return Error("rc_not_musume", "キャラクターがいません");
			string[] equips = data.Skip(2).Take(6).Select(e => (string)e ?? "").ToArray();
			if (equips.Any(e => e != "" && Costume(c.User, e) == null))
				return Error("rc_not_costume", "装備がありません");
			foreach (JToken costume in c.User["costume"].Where(x => (string)x["musume_unique"] == (string)musume["musume_unique"]))
				costume["musume_unique"] = JValue.CreateNull();
			var worn = new JArray();
			foreach (string e in equips)
			{
				JToken costume = Costume(c.User, e);
				if (costume != null)
					costume["musume_unique"] = musume["musume_unique"];
				worn.Add(AvatarCostume(costume));
			}
			musume["avatar_costume"] = worn;
			TutorialStep(c, 0);
			return new JObject();
		}

		JObject AvatarCostume(JToken costume)
		{
			if (costume == null)
				return new JObject { ["costume_unique"] = "", ["item_id"] = 0, ["level"] = 0, ["limit_num"] = 0, ["ability"] = new JArray() };
			return new JObject { ["costume_unique"] = costume["costume_unique"], ["item_id"] = costume["item_id"], ["level"] = costume["level"], ["limit_num"] = costume["limit_num"], ["ability"] = EquipRow((int)costume["item_id"])["ability"].DeepClone() };
		}

		// data [base, materials… ("" = none)]: the materials are used up for (500 + (level - 1) × 250) money each;
		// grow adds their exp (mixbonus + mixbonus × level / 10, ×1.5 for the same equip type) up to the level cap of the
		// base's limit count; limit raises the limit count by one for each material of the same equipment
		JObject Grow(Call c, bool limit)
		{
			JArray data = (JArray)c.Data;
			JToken baseCostume = Costume(c.User, (string)data[0]);
			JToken[] materials = data.Skip(1).Select(u => (string)u).Where(u => !string.IsNullOrEmpty(u)).Select(u => Costume(c.User, u)).ToArray();
			if (baseCostume == null || materials.Length == 0 || materials.Any(m => m == null || m == baseCostume || !string.IsNullOrEmpty((string)m["musume_unique"])))
				return Error("rc_not_costume", "装備がありません");
			JToken row = EquipRow((int)baseCostume["item_id"]);
			int level = (int)baseCostume["level"], cost = (500 + (level - 1) * 250) * materials.Length;
			JToken money = c.User["item"].FirstOrDefault(i => (int)i["item_id"] == 999);
			if (money == null || (int)money["num"] < cost)
				return Error("rc_not_enough_money", "お金が足りません");
			money["num"] = (int)money["num"] - cost;
			if (limit)
				baseCostume["limit_num"] = Math.Min((int)row["limit_add_num"], (int)baseCostume["limit_num"] + materials.Count(m => (int)m["item_id"] == (int)baseCostume["item_id"]));
			else
			{
				int table = (int)row["growthtable"];
				int cap = (int)row["maxlv"] - (int)row["limit_add_lv"] * ((int)row["limit_add_num"] - (int)baseCostume["limit_num"]);
				JToken[] levels = Table("equiplevel").Where(r => (int)r["ID"] <= cap).OrderBy(r => (int)r["ID"]).ToArray();
				int exp = (int)baseCostume["exp"];
				foreach (JToken m in materials)
				{
					JToken mrow = EquipRow((int)m["item_id"]);
					int bonus = (int)mrow["mixbonus"], sub = bonus * (int)m["level"] / 10;
					if ((int)mrow["equiptype"] == (int)row["equiptype"])
						sub = sub * 150 / 100;
					exp += bonus + sub;
				}
				JToken top = levels.LastOrDefault(r => exp >= (int)r["exp"][table]);
				baseCostume["level"] = Math.Max(level, top == null ? level : (int)top["ID"]);
				baseCostume["exp"] = Math.Min(exp, (int)levels.Last()["exp"][table]);
			}
			foreach (JToken m in materials)
				m.Remove();
			foreach (JToken worn in c.User["musume"].Concat(c.User["job_musume"]).SelectMany(x => x["avatar_costume"]).Where(a => (string)a["costume_unique"] == (string)baseCostume["costume_unique"]))
			{
				worn["level"] = baseCostume["level"];
				worn["limit_num"] = baseCostume["limit_num"];
			}
			return new JObject { ["equip_grow_result"] = new JObject { ["costume_data"] = new JArray(baseCostume.DeepClone()) } };
		}

		// data [uniques…]: costumes not worn are sold for their sell_item / sellvalue pairs
		JObject SaleCostume(Call c)
		{
			JToken[] sold = ((JArray)c.Data).Select(u => Costume(c.User, (string)u)).ToArray();
			if (sold.Length == 0 || sold.Any(s => s == null || !string.IsNullOrEmpty((string)s["musume_unique"])))
				return Error("rc_not_costume", "売却できない装備です");
			var reward = new JArray();
			foreach (JToken s in sold)
			{
				JToken row = EquipRow((int)s["item_id"]);
				for (int i = 0; i < row["sell_item"].Count(); i++)
				{
					int item = (int)row["sell_item"][i], num = (int)row["sellvalue"][i];
					AddItem(c.User, item, num);
					JToken r = reward.FirstOrDefault(x => (int)x["item_id"] == item);
					if (r == null)
						reward.Add(new JObject { ["item_id"] = item, ["num"] = num });
					else
						r["num"] = (int)r["num"] + num;
				}
				s.Remove();
			}
			return new JObject { ["costume_sale_result"] = new JObject { ["reward"] = reward } };
		}
	}
}
