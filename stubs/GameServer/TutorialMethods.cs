// Stand-in for the game's server: the opening tutorial's own rows and steps. The tutorial calls carry the next
// tutorial step in their data (parttimejob/exec, lesson/puzzle/start and commit, gacha/exec, ...); the phase moves on to it.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		// the player is in the tutorial (before the festival's phase, as the client's CheckTutorial)
		static bool InTutorial(JObject user)
		{
			return (int)user["tutorial_step"] < CONSTPARAM.DEF_TUTORIAL.END_STEP;
		}

		// the tutorial's own rows (part-time jobs, lessons, gacha): ids 901-999, as the client names them (DEF_TUTORIAL)
		static bool TutorialRow(JToken row)
		{
			return (int)row["ID"] > 900 && (int)row["ID"] < 1000;
		}

		// the data element at `index` is the next tutorial step (0 or missing: not a tutorial call)
		static void TutorialStep(Call c, int index)
		{
			JToken[] data = c.Data?.ToArray() ?? new JToken[0];
			if (data.Length > index && data[index].Type == JTokenType.Integer && (int)data[index] > 0)
				c.User["tutorial_step"] = (int)data[index];
		}
	}
}
