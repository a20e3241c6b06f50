// Stand-in for the game's server: recreation in town (turn/playground), the call of vhs_NetworkController.DoRecreation.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterProto()
		{
			Methods["turn/playground"] = Recreation;
		}

		// data [playground_id]: spends the playground's AP, adds consume_num to the money (a cost is negative) and
		// change_num to the girl's param change_param (stress)
		JObject Recreation(Call c)
		{
			JObject user = c.User;
			JToken play = Table("playground").FirstOrDefault(r => (int)r["ID"] == (int)c.Data[0]);
			if (play == null)
				return Error("rc_server_error", "遊び場がありません");
			int ap = (int)play["consume_ap"], money = (int)play["consume_num"];
			if ((int)user["ap"]["current"] < ap)
				return Error("rc_server_error", "APが足りません");
			if (user["item"].Where(i => (int)i["item_id"] == CONSTPARAM.DEF_item.id_money).Sum(i => (int)i["num"]) < -money)
				return Error("rc_server_error", "お金が足りません");
			user["ap"]["current"] = (int)user["ap"]["current"] - ap;
			AddItem(user, CONSTPARAM.DEF_item.id_money, money);
			JObject musume = (JObject)user["musume"][0];
			string param = "param_" + play["change_param"];
			musume[param] = ((int?)musume[param] ?? 0) + (int)play["change_num"];
			return new JObject();
		}
	}
}
