// Stand-in for the game's server: gacha, Mobage-coin shop (purchase start/verify) and point trade.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		readonly Random lottery = new Random();

		void RegisterShop()
		{
			Methods["gacha/enum"] = c => new JObject { ["gacha_enum_result"] = new JObject { ["gacha_found"] = new JArray(Table("gacha").Where(r => (long)r["begin"] <= Now() && Now() <= (long)r["end"])) } };
			Methods["themebattle/event/enum"] = FestivalEnum;
			Methods["gacha/exec"] = GachaExec;
			Methods["shop/enum"] = ShopEnum;
			Methods["shop/trade"] = ShopTrade;
			Methods["purchase/mobage/start"] = PurchaseStart;
			Methods["purchase/mobage/verify"] = PurchaseVerify;
		}

		static int Have(JObject user, int itemId)
		{
			return (int?)user["item"].FirstOrDefault(i => (int)i["item_id"] == itemId)?["num"] ?? 0;
		}

		// data [gacha_id(, tutorial step)]: pays gacha_point (996), use_num of use_id, or one verified purchase of shop_id; draws exec_num rows of gachatable_<table> by permyriad; adds the bonus items
		JObject GachaExec(Call c)
		{
			JObject user = c.User;
			JToken g = Table("gacha").FirstOrDefault(r => (int)r["ID"] == (int)c.Data[0]);
			if (g == null)
				return Error("rc_gacha_notfound", "ガチャがありません");
			int price = (int)g["price"], point = (int)g["gacha_point"], useId = (int)g["use_id"], useNum = (int)g["use_num"];
			JToken paid = ((JArray)c.Player["purchases"])?.FirstOrDefault(p => (int)p["shop_id"] == (int)g["shop_id"] && (bool)p["verified"] && !(bool)p["used"]);
			if (price > 0 ? paid == null : point > 0 ? Have(user, 996) < point : Have(user, useId) < useNum)
				return Error("rc_item_shortage", "足りません");
			if (price > 0) paid["used"] = true;
			else if (point > 0) AddItem(user, 996, -point);
			else AddItem(user, useId, -useNum);
			JArray rows = Table("gachatable_" + g["table"]), drawn = new JArray();
			for (int n = 0; n < (int)g["exec_num"]; n++)
			{
				int r = lottery.Next(rows.Sum(x => (int)x["permyriad"]));
				JToken row = rows.First(x => (r -= (int)x["permyriad"]) < 0);
				int itemId = (int)row["itemid"];
				bool isNew = Have(user, itemId) == 0 && !user["costume"].Any(x => (int)x["item_id"] == itemId);
				if (Table("equip").Any(e => (int)e["itemid"] == itemId))
				{
					int k = ((int?)c.Player["costume_count"] ?? user["costume"].Count()) + 1;
					c.Player["costume_count"] = k;
					((JArray)user["costume"]).Add(new JObject { ["costume_unique"] = "c" + user["uid"] + "_" + k, ["musume_unique"] = JValue.CreateNull(), ["item_id"] = itemId, ["level"] = 1, ["exp"] = 0, ["limit_num"] = 0, ["stamp"] = Now() });
				}
				else
					AddItem(user, itemId, 1);
				drawn.Add(new JObject { ["id"] = itemId, ["is_new"] = isNew ? 1 : 0 });
			}
			JArray bonus = new JArray(g["bonus_items"].Select((id, i) => new JObject { ["id"] = id, ["num"] = g["bonus_item_num"][i] }));
			foreach (JToken b in bonus)
				AddItem(user, (int)b["id"], (int)b["num"]);
			TutorialStep(c, 1);
			return new JObject { ["gacha_exec_result"] = new JObject { ["gacha_id"] = g["ID"], ["lottery"] = drawn, ["bonus"] = bonus } };
		}

		JObject ShopEnum(Call c)
		{
			Func<string, JArray> counts = key => new JArray(((JObject)c.Player[key] ?? new JObject()).Properties().Select(p => new JObject { ["ID"] = int.Parse(p.Name), ["count"] = p.Value }));
			return new JObject { ["shop_enum_result"] = new JObject { ["shop_found"] = Table("shop"), ["shop_count"] = counts("shop_count"), ["pointshop_found"] = Table("pointshop"), ["pointshop_count"] = counts("pointshop_count") } };
		}

		// data [pointshop ID]: spends trade_point of the points (997), adds the goods, counts the trade
		JObject ShopTrade(Call c)
		{
			JObject user = c.User;
			JToken s = Table("pointshop").FirstOrDefault(r => (int)r["ID"] == (int)c.Data[0]);
			if (s == null || Have(user, 997) < (int)s["trade_point"])
				return Error("rc_point_shortage", "ポイントが足りません");
			AddItem(user, 997, -(int)s["trade_point"]);
			for (int i = 0; i < s["itemID"].Count(); i++)
				AddItem(user, (int)s["itemID"][i], (int)s["item_count"][i]);
			JObject count = (JObject)(c.Player["pointshop_count"] ?? (c.Player["pointshop_count"] = new JObject()));
			count[(string)s["ID"]] = ((int?)count[(string)s["ID"]] ?? 0) + 1;
			return ShopEnum(c);
		}

		// data [shop ID]: opens a Mobage transaction for that shop row (paid only after verify)
		JObject PurchaseStart(Call c)
		{
			JToken s = Table("shop").FirstOrDefault(r => (int)r["ID"] == (int)c.Data[0]);
			if (s == null)
				return Error("rc_shop_notfound", "商品がありません");
			JArray list = (JArray)(c.Player["purchases"] ?? (c.Player["purchases"] = new JArray()));
			string id = "tx" + Guid.NewGuid().ToString("N");
			list.Add(new JObject { ["id"] = id, ["shop_id"] = s["ID"], ["verified"] = false, ["used"] = false });
			return new JObject { ["purchase"] = new JObject { ["mobage_transaction_str"] = id } };
		}

		// data [transaction id]: the paid transaction gives its goods (a gacha row's draw is taken by gacha/exec)
		JObject PurchaseVerify(Call c)
		{
			JToken p = ((JArray)c.Player["purchases"])?.FirstOrDefault(x => (string)x["id"] == (string)c.Data[0] && !(bool)x["verified"]);
			if (p == null)
				return Error("rc_purchase_notfound", "購入がありません");
			p["verified"] = true;
			JToken s = Table("shop").First(r => (int)r["ID"] == (int)p["shop_id"]);
			if ((int)s["gacha_id"] == 0)
			{
				for (int i = 0; i < s["itemID"].Count(); i++)
					AddItem(c.User, (int)s["itemID"][i], (int)s["item_count"][i]);
				p["used"] = true;
				JObject count = (JObject)(c.Player["shop_count"] ?? (c.Player["shop_count"] = new JObject()));
				count[(string)s["ID"]] = ((int?)count[(string)s["ID"]] ?? 0) + 1;
			}
			return new JObject();
		}
	}
}
