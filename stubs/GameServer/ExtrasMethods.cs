// Stand-in for the game's server: the AP recovery for sharing the game on an SNS (once a day, the client shows it).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterExtras()
		{
			// restores the AP of item 100 (SNS共有), up to the maximum, and stamps the share
			Methods["sns/ap"] = c =>
			{
				JObject ap = (JObject)c.User["ap"];
				int point = (int)Table("item").First(i => (int)i["ID"] == 100)["point"];
				ap["current"] = Math.Min((int)ap["maximum"], (int)ap["current"] + point);
				c.User["sns_stamp"] = Now();
				return new JObject();
			};
		}
	}
}
