// Stand-in for the game's server: talk events (scripts, choices, results), the job diagnosis and the girl's graduation.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterStory()
		{
			Methods["talkevent/getscript"] = c => new JObject { ["raw_adventuredata"] = Talk((string)c.Data[0]) };
			Methods["talkevent/selectlabel"] = SelectTalkLabel;
			Methods["talkevent/commit"] = CommitTalk;
			Methods["musume/jobdiag"] = c => new JObject { ["musume_jobdiag"] = JobDiag(c).DeepClone(), ["job_map_result"] = JobMap(c) };
			Methods["musume/graduate"] = Graduate;
		}

		// the talk events of the girl's day (dated that day) in place of the days before's: master talk_days give each talk
		// (its type: 4 town, 2 school, 3 job diagnosis) the girl's days it comes on
		JArray DayTalks(JObject user)
		{
			int day = (int)user["musume"][0]["days"];
			user["talkevent"] = new JArray(Master["talk_days"].Where(t => t["days"].Values<int>().Contains(day))
				.Select(t => new JObject { ["type"] = t["type"], ["talk_id"] = t["talk_id"], ["turn"] = day, ["life"] = 0 }));
			return (JArray)user["talkevent"];
		}

		static JToken TalkEvent(Call c, string id)
		{
			return c.User["talkevent"].FirstOrDefault(t => (string)t["talk_id"] == id);
		}

		// data [talk_id, label]: the choice made in one of today's talk events
		JObject SelectTalkLabel(Call c)
		{
			JToken talk = TalkEvent(c, (string)c.Data[0]);
			if (talk == null)
				return Error("rc_server_error", "会話イベントがありません");
			talk["label"] = (string)c.Data[1];
			return new JObject();
		}

		// data [talk_id]: plays the script along the chosen label, applies the values of the lines played
		// (param_N to the girl, item_id one item) and ends the talk event
		JObject CommitTalk(Call c)
		{
			JToken talk = TalkEvent(c, (string)c.Data[0]);
			if (talk == null)
				return Error("rc_server_error", "会話イベントがありません");
			JToken[] rows = Talk((string)talk["talk_id"]).ToArray();
			JObject musume = (JObject)c.User["musume"][0];
			for (int i = 0; i >= 0 && i < rows.Length && (int)rows[i]["cmd"] != CONSTPARAM.DEF_ADVENTURE_COMMAND.COMMAND_FINISH; i++)
			{
				foreach (JProperty v in (rows[i]["values"] as JObject ?? new JObject()).Properties())
					if (v.Name == "item_id") AddItem(c.User, (int)v.Value, 1);
					else musume[v.Name] = ((int?)musume[v.Name] ?? 0) + (int)v.Value;
				int cmd = (int)rows[i]["cmd"];
				string jump = cmd == CONSTPARAM.DEF_ADVENTURE_COMMAND.COMMAND_SELECT ? (string)talk["label"] : cmd == CONSTPARAM.DEF_ADVENTURE_COMMAND.COMMAND_JUMP ? (string)rows[i]["param"] : null;
				if (jump != null)
					i = Array.FindIndex(rows, r => (string)r["label"] == jump) - 1;
			}
			talk.Remove();
			return new JObject();
		}

		JToken[] CharacterJobs(Call c)
		{
			int girl = (int)c.User["musume"][0]["girl_id"];
			return Table("job").Where(j => (int)j["character_id"] == girl && (int)j["jobnumber"] != 0).ToArray();
		}

		// a job the player's girls have had (graduates and the girl now)
		static bool HadJob(Call c, int job)
		{
			return c.User["job_musume"].Concat(c.User["musume"]).Any(m => (int)m["job_id"] == job);
		}

		// every need met: 0 none, 1 param >= num, 2 item held, 3 job had
		bool NeedsMet(Call c, JToken job)
		{
			JToken musume = c.User["musume"][0];
			foreach (JToken need in job["need"])
				for (int i = 0; i < need["type"].Count(); i++)
				{
					int type = (int)need["type"][i], param = (int)need["param"][i];
					if (type == 1 && ((int?)musume["param_" + param] ?? 0) < (int)need["paramnum"][i]
						|| type == 2 && !c.User["item"].Any(it => (int)it["item_id"] == param && (int)it["num"] > 0)
						|| type == 3 && !HadJob(c, param))
						return false;
				}
			return true;
		}

		// the girl's job on graduating: her character's job of the highest grade whose needs she meets, else her job now
		JToken JobDiag(Call c)
		{
			int now = (int)c.User["musume"][0]["job_id"];
			return CharacterJobs(c).Where(j => NeedsMet(c, j)).OrderByDescending(j => (int)j["grade"]).FirstOrDefault()
				?? Table("job").First(j => (int)j["ID"] == now);
		}

		// the job tree: lib = had the job, unl = its needs met now
		JArray JobMap(Call c)
		{
			return new JArray(CharacterJobs(c).Select(j => new JObject { ["id"] = j["ID"], ["lib"] = HadJob(c, (int)j["ID"]) ? 1 : 0, ["unl"] = NeedsMet(c, j) ? 1 : 0 }));
		}

		// data [null] or [tutorial step]: the girl graduates on her diagnosed job and joins the graduates; the next girl
		// inherits money up to 5,000 and the skill items of 3 stars or more
		JObject Graduate(Call c)
		{
			JObject user = c.User;
			if (!user["musume"].Any())
				return Error("rc_not_musume", "卒業する娘がいません");
			JObject girl = (JObject)user["musume"][0];
			JToken job = JobDiag(c);
			girl["job_id"] = job["ID"];
			// her params counted up by the job's add as Screen_Graduation shows them: 1-5 param_N, 6/7 light/dark (param_1001
			// and 100 less it), 8/9 tomboy/ladylike (param_1004 and 100 less it)
			foreach (JToken add in job["add"].Where(a => (int)a["param"] != 0))
			{
				int p = (int)add["param"];
				string name = p <= 5 ? "param_" + p : p <= 7 ? "param_1001" : "param_1004";
				girl[name] = ((int?)girl[name] ?? 0) + (p == 7 || p == 9 ? -1 : 1) * (int)add["num"];
			}
			girl["avatar_costume"] = new JArray();
			((JArray)user["job_musume"]).Add(girl.DeepClone());
			foreach (JToken costume in user["costume"].Where(e => (string)e["musume_unique"] == (string)girl["musume_unique"]))
				costume["musume_unique"] = JValue.CreateNull();
			user["musume"] = new JArray();
			user["talkevent"] = new JArray();
			JToken money = user["item"].FirstOrDefault(i => (int)i["item_id"] == CONSTPARAM.DEF_item.id_money);
			if (money != null)
				money["num"] = Math.Min((int)money["num"], 5000);
			user["puzzle"] = new JArray(user["puzzle"].Where(p => ((int?)Table("item").FirstOrDefault(i => (int)i["ID"] == (int)p["item_id"])?["puzzlerare"] ?? 0) >= 3));
			TutorialStep(c, 0);
			return new JObject();
		}
	}
}
