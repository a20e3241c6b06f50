// Stand-in for the game's server: part-time jobs (arbeit) in the town's buildings and AP recovery items.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		static readonly Random arbeitRandom = new Random();

		void RegisterArbeit()
		{
			Methods["parttimejob/enum"] = c => new JObject { ["parttimejob_enum_result"] = new JObject {
				["parttimejob_found"] = new JArray(Table("parttimejob").Where(r => (int)r["building_id"] == (int)c.Data[0]).Select(r => r.DeepClone())),
				["next_achievement"] = NextAchievement(c.Player, (int)c.Data[0]), ["buildinglevel"] = ArbeitBonus(ArbeitLevel(c, (int)c.Data[0])) } };
			Methods["parttimejob/exec"] = ExecArbeit;
			Methods["item/consume"] = UseApItem;
		}

		JObject ArbeitBuilding(Call c, int id)
		{
			return c.Player["buildings"].Cast<JObject>().FirstOrDefault(b => (int)b["building_id"] == id);
		}

		// the last buildinglevel row whose exp the building has reached, not above the building's maxlv
		JToken ArbeitLevel(Call c, int id)
		{
			JObject building = ArbeitBuilding(c, id);
			int exp = building == null ? 0 : (int)building["exp"];
			JToken master = Table("building").FirstOrDefault(b => (int)b["ID"] == id);
			int maxlv = master == null ? 1 : (int)master["maxlv"];
			return Table("buildinglevel").Where(l => exp >= (int)l["exp"][0] && (int)l["ID"] <= maxlv).LastOrDefault();
		}

		static JObject ArbeitBonus(JToken level)
		{
			return new JObject { ["moneybonus"] = level == null ? 0 : level["moneybonus"][0], ["dropbonus"] = level == null ? 0 : level["dropbonus"][0] };
		}

		// data [parttimejob_id, building_id(, tutorial step)]: spends the job's AP; success when the girl's params reach the desired ones
		// (one in ten a great success); rewards bysucceed[rank] (money raised by the building level's bonus) and the random
		// drops, and evsucceed[rank] (event points) while an AP campaign runs on the building; applies the param changes;
		// the building gains one exp; the missions of part-time jobs and building levels advance
		JObject ExecArbeit(Call c)
		{
			JObject user = c.User;
			int buildingId = (int)c.Data[1];
			JToken job = Table("parttimejob").FirstOrDefault(r => (int)r["ID"] == (int)c.Data[0] && (int)r["building_id"] == buildingId);
			JObject building = ArbeitBuilding(c, buildingId);
			if (job == null || building == null)
				return Error("rc_server_error", "アルバイトがありません");
			int consume = (int)job["consume_ap"];
			if ((int)user["ap"]["current"] < consume)
				return Error("rc_server_error", "APが足りません");
			user["ap"]["current"] = (int)user["ap"]["current"] - consume;
			JObject musume = (JObject)user["musume"][0];
			int need = 0, have = 0;
			foreach (JToken d in job["desired"] ?? new JArray())
				if ((int)d["param"] > 0)
				{
					need += (int)d["num"];
					have += (int?)musume["param_" + d["param"]] ?? 0;
				}
			int rank = have < need ? 2 : arbeitRandom.Next(100) < 10 ? 0 : 1;
			JObject bonus = ArbeitBonus(ArbeitLevel(c, buildingId));
			var items = new JArray();
			JToken reward = job["bysucceed"][rank];
			int num = (int)reward["num"];
			if ((int)reward["item"] == CONSTPARAM.DEF_item.id_money)
				num += num * (int)bonus["moneybonus"] / 100;
			if ((int)reward["item"] != 0)
				items.Add(new JObject { ["item"] = reward["item"], ["num"] = num });
			JToken[] drops = (job["byrandom"] ?? new JArray()).ToArray();
			for (int i = 0; i < drops.Length; i++)
				if ((int)drops[i]["item"] != 0 && arbeitRandom.Next(10000) < (int)job["byrandom_permyriad"][i] + (int)bonus["dropbonus"])
					items.Add(new JObject { ["item"] = drops[i]["item"], ["num"] = drops[i]["num"] });
			bool campaign = Table("apcampaign").Any(r => (long)r["begin"] <= Now() && Now() <= (long)r["end"] && (int)r["building_id"] == buildingId);
			JToken ev = campaign ? (job["evsucceed"] ?? new JArray()).ElementAtOrDefault(rank) : null;
			if (ev != null && (int)ev["item"] != 0)
				items.Add(new JObject { ["item"] = ev["item"], ["num"] = ev["num"] });
			foreach (JToken item in items)
				AddItem(user, (int)item["item"], (int)item["num"]);
			foreach (JToken change in job["change"] ?? new JArray())
				musume["param_" + change["param"]] = ((int?)musume["param_" + change["param"]] ?? 0) + (int)change["num"];
			int burst = (int?)musume["param_1003"] >= 100 ? 1 : 0;
			if (burst == 1)
				musume["param_1003"] = 0;
			JToken top = ArbeitLevel(c, buildingId);
			JToken master = Table("building").First(b => (int)b["ID"] == buildingId);
			if (top == null || (int)top["ID"] < (int)master["maxlv"])
				building["exp"] = (int)building["exp"] + 1;
			building["level"] = ArbeitLevel(c, buildingId)["ID"];
			AdvanceMissions(c.Player, CONSTPARAM.DEF_mission.category_parttimejob, 1);
			AdvanceMissions(c.Player, CONSTPARAM.DEF_mission.category_buildinglevel, (int)building["level"], buildingId);
			TutorialStep(c, 2);
			return new JObject {
				["parttimejob_exec_result"] = new JObject { ["parttimejob_found"] = job.DeepClone(), ["item"] = items, ["parttimejob_ability"] = new JArray(),
					["is_burst"] = burst, ["burst_count"] = burst, ["rank"] = rank, ["splesson_id"] = 0 },
				["building_enum_result"] = new JObject { ["info"] = c.Player["buildings"].DeepClone() } };
		}

		// data [item_id, num]: an AP item restores its point per item, up to the maximum
		JObject UseApItem(Call c)
		{
			JObject user = c.User;
			int id = (int)c.Data[0], num = (int)c.Data[1];
			JToken held = user["item"].FirstOrDefault(i => (int)i["item_id"] == id);
			JToken master = Table("item").FirstOrDefault(i => (int)i["ID"] == id);
			if (held == null || (int)held["num"] < num || master == null)
				return Error("rc_item_not_consume", "アイテムがありません");
			JObject ap = (JObject)user["ap"];
			if ((int)ap["current"] >= (int)ap["maximum"])
				return Error("rc_item_max_ap", "APは満タンです");
			held["num"] = (int)held["num"] - num;
			ap["current"] = Math.Min((int)ap["maximum"], (int)ap["current"] + (int)master["point"] * num);
			return new JObject();
		}
	}
}
