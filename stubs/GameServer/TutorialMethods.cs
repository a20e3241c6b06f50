// Stand-in for the game's server: the opening tutorial's own rows and steps. The tutorial calls carry the next
// tutorial step in their data (parttimejob/exec, lesson/puzzle/start and commit, gacha/exec, ...); the phase moves on to it.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		// the festival's tutorial (phase 26) asks the running festival's data under methods of its own
		void RegisterTutorial()
		{
			Methods["tutorial/themebattle/event/enum"] = FestivalEnum;
			Methods["tutorial/themebattle/event/matching"] = FestivalMatching;
			Methods["tutorial/themebattle/event/battle"] = TutorialFestivalBattle;
		}

		// data [rival_uid]: the festival's first battle (on the ticket the step gave); the festival's tutorial step (27) follows it
		JObject TutorialFestivalBattle(Call c)
		{
			c.Data = new JArray(Festival()["ID"], c.Data[0]);
			JObject result = FestivalBattle(c);
			if (result["result_code"] == null)
				c.User["tutorial_step"] = (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET + 1;
			return result;
		}

		// the player is in the tutorial (before the festival's phase, as the client's CheckTutorial)
		static bool InTutorial(JObject user)
		{
			return (int)user["tutorial_step"] < CONSTPARAM.DEF_TUTORIAL.END_STEP;
		}

		// the tutorial's own rows (part-time jobs, lessons, theme battles): ids 901-999, as the client names them (DEF_TUTORIAL)
		static bool TutorialRow(JToken row)
		{
			return (int)row["ID"] > 900 && (int)row["ID"] < 1000;
		}

		// the data element at `index` is the next tutorial step (0 or missing: not a tutorial call); some steps bring a
		// talk event of the girl's day (the battle day of the tutorial's theme battles, a talk in town), an item, or a
		// rank (the tutorial's graduation makes the player one of the festival's, rank 2) (tutorialstep rows)
		void TutorialStep(Call c, int index)
		{
			JToken[] data = c.Data?.ToArray() ?? new JToken[0];
			if (data.Length <= index || data[index].Type != JTokenType.Integer || (int)data[index] <= 0)
				return;
			int step = (int)data[index];
			if (step == (int)c.User["tutorial_step"])
				return;	// the step's rows come once, when the phase moves on to it
			c.User["tutorial_step"] = step;
			JArray talk = (JArray)c.User["talkevent"];
			int today = c.User["musume"].Any() ? (int)c.User["musume"][0]["days"] : 0;
			foreach (JToken row in Table("tutorialstep").Where(r => (int)r["step"] == step))
			{
				if ((int)row["talk_type"] != 0)
					talk.Add(new JObject { ["type"] = row["talk_type"], ["talk_id"] = row["talk_id"], ["turn"] = today, ["life"] = 0 });
				if ((int)row["item_id"] != 0)
					AddItem(c.User, (int)row["item_id"], (int)row["num"]);
				c.User["rank"] = (int)c.User["rank"] + (int)row["rank"];
			}
		}

		// the tutorial's battle list is read from master rows of its own (growthTheme 901-), sent with the player's data
		JObject TutorialTables(Call c, JObject result)
		{
			if (InTutorial(c.User))
			{
				result["sd_growthTheme"] = new JArray(Table("growthTheme").Where(TutorialRow).Select(r => r.DeepClone()));
				result["sd_npc"] = Table("npc").DeepClone();
				result["sd_npcList"] = Table("npcList").DeepClone();
			}
			return result;
		}
	}
}
