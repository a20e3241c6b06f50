// Stand-in for the game's server: the lesson (puzzle) methods — lesson list, start (kept in puzzle_state for a resume), commit, snap.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterPuzzle()
		{
			Methods["lesson/enum"] = c => new JObject { ["sd_training"] = new JArray(Table("training").Where(r => !TutorialRow(r) || InTutorial(c.User)).Select(r => r.DeepClone())) };
			Methods["lesson/puzzle/start"] = StartLesson;
			Methods["lesson/puzzle/commit"] = CommitLesson;
			Methods["lesson/puzzle/snap"] = c => { c.User["puzzle_state"]["snap"] = c.Data[2]; return new JObject(); };
		}

		// data [lesson_id, {setskill}(, tutorial step)]: pays AP and money, the lesson is under way until its commit
		JObject StartLesson(Call c)
		{
			JObject user = c.User, lesson = (JObject)Table("training").FirstOrDefault(r => (int)r["ID"] == (int)c.Data[0]);
			if (lesson == null)
				return Error("rc_not_lesson", "授業がありません");
			JToken ap = user["ap"], money = user["item"].FirstOrDefault(i => (int)i["item_id"] == 999);
			if ((int)ap["current"] < (int)lesson["consume_ap"] || money == null || (int)money["num"] < (int)lesson["consume_num"])
				return Error("rc_not_enough", "体力かお金が足りません");
			ap["current"] = (int)ap["current"] - (int)lesson["consume_ap"];
			money["num"] = (int)money["num"] - (int)lesson["consume_num"];
			JToken musume = user["musume"][0];
			TutorialStep(c, 2);
			user["puzzle_state"] = new JObject
			{
				["lesson_id"] = lesson["ID"], ["turns"] = lesson["turn_limit"], ["setskill"] = c.Data[1]["setskill"],
				["use_abilities"] = new JArray(musume["avatar_costume"].SelectMany(a => a["ability"]).Distinct()),
				["lessoninfo"] = lesson.DeepClone(), ["mystery"] = new JArray()
			};
			return new JObject { ["puzzle_start_info"] = user["puzzle_state"].DeepClone() };
		}

		// data [lesson_id, {del_param, use_item}(, tutorial step)]: the gems cleared raise the girl's params, the lesson's bonus when a clear line is reached;
		// the lesson's change (stress) is applied
		JObject CommitLesson(Call c)
		{
			JObject user = c.User;
			JToken lesson = user["puzzle_state"]["lessoninfo"];
			if ((int)user["puzzle_state"]["lesson_id"] != (int)c.Data[0] || lesson == null)
				return Error("rc_not_lesson", "授業がありません");
			int[] del = c.Data[1]["del_param"].Values<int>().ToArray();
			int rank = System.Math.Min(2, lesson["clear_num"].Values<int>().Count(n => n <= del.Sum()));
			JObject musume = (JObject)user["musume"][0], info = new JObject { ["clearrank"] = rank };
			for (int i = 0; i < 5; i++)
			{
				int bonus = rank > 0 ? (int)lesson["param"][i]["num"] : 0;
				musume["param_" + (i + 1)] = (int)musume["param_" + (i + 1)] + del[i] + bonus;
				info["param_" + (i + 1)] = new JObject { ["value"] = del[i], ["bonus"] = bonus };
			}
			foreach (int id in (c.Data[1]["use_item"] as JArray)?.Values<int>() ?? new int[0])
			{
				JToken skill = user["puzzle"].FirstOrDefault(p => (int)p["item_id"] == id);
				if (skill != null && (int)skill["num"] > 1) skill["num"] = (int)skill["num"] - 1;
				else skill?.Remove();
			}
			foreach (JToken change in lesson["change"] ?? new JArray())
				musume["param_" + change["param"]] = ((int?)musume["param_" + change["param"]] ?? 0) + (int)change["num"];
			AdvanceMissions(c.Player, CONSTPARAM.DEF_mission.category_lesson, 1);
			user["puzzle_state"] = new JObject { ["lesson_id"] = 0 };
			TutorialStep(c, 2);
			return new JObject { ["puzzle_effect_info"] = info };
		}
	}
}
