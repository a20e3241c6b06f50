/*
 * Drives the game client through scripted taps and waits against a test server, then checks both
 * the printed screen dumps and the player's JSON record on the server. Each test builds its own
 * Game and plays one start first so the account exists and its counts can be read. It then plays a
 * second start with the steps under test and reads the same userdata again to compare. Output
 * holds several shows, and single shows are cut out between "screen: " markers.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// Jobs J10, J11, J12: gacha (free draw, step-up with bonus, paid draw unpaid), Mobage-coin shop (unpaid), point trade.
public class ShopJobsTest
{
	/// <summary>
	/// One constant can carry several script steps separated by newlines; this one boots from the
	/// title screen and closes the news page.
	/// </summary>
	const string Start = "wait 20\ntap ScreenTop\nwait 60\ntap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 10";
	const string Gacha = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop\nwait 10";
	/// <summary>
	/// List, Check and SubMenu end in the middle of a name, so callers append the index or suffix:
	/// List + "7" taps Menu_7, and Check + "One" taps Button_One.
	/// </summary>
	const string List = "tap Screen_GachaList(Clone)/Camera/Anchor/Panel_Menu/Menu_";
	const string Check = "tap DIALOG_GACHA_CHECK/Anchor/Button_Common/Button_";
	const string Skip = "tap Screen_EventPlayer(Clone)/Camera81/Anchor/Button_Skip\nwait 15";
	const string SubMenu = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu\nwait 10\ntap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_";

	/// <summary>
	/// Gives the num of the first item entry with that id, or 0 when the player has none. A
	/// before/after comparison therefore still works when the action grants the item for the first
	/// time.
	/// </summary>
	static int Num(JObject user, int id)
	{
		return (int?)user["item"].FirstOrDefault(i => (int)i["item_id"] == id)?["num"] ?? 0;
	}

	[Fact]
	public void J10_GachaDrawsAndTheStepUpGivesItsBonus()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int costumes = user["costume"].Count(), points = Num(user, 996), drinks = Num(user, 10), tickets = Num(user, 500);
			string output = game.Play("1000001", Start, Gacha, List + "1", "wait 5", "show", Check + "One", "wait 10", "show", Skip, "show",
				"tap DIALOG_GACHA_RESULT/Anchor/Panel_Menu/Button/Button_OK/Button_Ok", "wait 10",
				"tap DIALOG_GACHA_CHECK/Anchor_Bottom/Button_Common/Button_Back", "wait 5",
				List + "7", "wait 5", Check + "StepUp", "wait 10", Skip,
				"tap DIALOG_GACHA_RESULT/Anchor/Panel_Menu/Button/Button_OK/Button_Ok", "wait 10", "show");
			// The price is read only up to the next show, so later dumps cannot supply a different
			// Numbers_Price_One.
			string normal = output.Substring(output.IndexOf("dialogs: DIALOG_GACHA_CHECK"));	// the normal gacha asks for a ticket
			Assert.Equal("1", Screen.Number(normal.Substring(0, normal.IndexOf("screen: ")), "DIALOG_GACHA_CHECK/Anchor/Panel_Number/Numbers_Price_One"));
			Assert.Contains("screen: SCREEN_EVENTPLAYER", output);
			string result = output.Substring(output.IndexOf("screen: SCREEN_GACHA_RESULT"));
			Assert.Contains("dialogs: DIALOG_GACHA_RESULT", result);
			Assert.Matches("label DIALOG_GACHA_RESULT/Anchor/Panel_Menu/Panel_Item/Item_00/Label/Name \"ガチャの(制服|リボン)\"", result);
			// The final dump comes after the step-up result, where the bonus dialog is stacked
			// over the result dialog.
			Assert.Contains("dialogs: DIALOG_GACHA_RESULT DIALOG_GACHA_OMAKE", Game.LastShow(output));
			Assert.Contains("label DIALOG_GACHA_OMAKE/Anchor/Panel_Menu/Item_00/Parts_Label/Label_ItemName \"APドリンク\"", Game.LastShow(output));
			Assert.Contains("label DIALOG_GACHA_OMAKE/Anchor/Panel_Menu/Item_00/Parts_Label/Label_ItemNum \"×1\"", Game.LastShow(output));
			// Four new costumes in all; the normal draw costs one ticket, the step-up costs 30
			// points, and its bonus adds one drink.
			Assert.Equal(costumes + 1 + 3, user["costume"].Count());	// one draw, then a step-up of three
			Assert.Equal(tickets - 1, Num(user, 500));
			Assert.Equal(points - 30, Num(user, 996));
			Assert.Equal(drinks + 1, Num(user, 10));
		}
	}

	[Fact]
	public void J10_PaidDrawStopsAtTheUnpaidBilling()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int costumes = user["costume"].Count();
			string output = game.Play("1000001", Start, Gacha, List + "2", "wait 5", "show", Check + "One", "wait 5", "show");
			// The check dialog is already open at the first show. Searching from index 1 finds the
			// next show's marker, which bounds the slice.
			string check = output.Substring(output.IndexOf("screen: "));	// coins: the price and the law's button
			Assert.Equal("300", Screen.Number(check.Substring(0, check.IndexOf("screen: ", 1)), "DIALOG_GACHA_CHECK/Anchor/Panel_Number/Numbers_Price_One"));
			Assert.Contains("button DIALOG_GACHA_CHECK/Anchor_Bottom/Button_Common/Button_Law enabled", check);
			string show = Game.LastShow(output);
			Assert.Contains("dialogs: DIALOG_GACHA_CHECK DIALOG_COMMON", show);
			Assert.Contains("モバコインが足りない", show);
			// The unpaid draw only raises a common dialog, so no costume is added.
			Assert.Equal(costumes, user["costume"].Count());
		}
	}

	[Fact]
	public void J11_ShopPurchaseIsRefusedUnpaid()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int drinks = Num(user, 10);
			const string ok = "tap DIALOG_COMMON_STICK_LAW/Anchor/Panel_Button/Button_Ok";
			string output = game.Play("1000001", Start, SubMenu + "03", "wait 10", "tap Screen_Shop(Clone)/Camera/Anchor/Panel_Menu/Item_1", "wait 5",
				"show", ok, "wait 5", "show", ok, "wait 5", "show");
			// The first law dialog shows the price; the last one, after OK, shows the refusal.
			Assert.Contains("100モバコイン", output.Substring(output.IndexOf("dialogs: DIALOG_COMMON_STICK_LAW")));
			Assert.Contains("モバコインが足りないため", output.Substring(output.LastIndexOf("dialogs: DIALOG_COMMON_STICK_LAW")));
			Assert.Contains("screen: SCREEN_SHOP\ndialogs: \n", Game.LastShow(output));
			Assert.Equal(drinks, Num(user, 10));
			// No purchase is recorded at all: the key is absent from the player record.
			Assert.Null(game.Server.Player("1000001")["purchases"]);
		}
	}

	[Fact]
	public void J12_PointTradeSpendsPointsForTheItem()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int points = Num(user, 997), drinks = Num(user, 10);
			string show = Game.LastShow(game.Play("1000001", Start, SubMenu + "02", "wait 10", "tap Screen_Trade(Clone)/Camera/Anchor/Panel_Menu/Item_00", "wait 5",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 5", "show"));
			Assert.Contains("APドリンクに交換しました", show);
			Assert.Equal(points - 10, Num(user, 997));
			Assert.Equal(drinks + 1, Num(user, 10));
			// The screen's point counter must show the server's new balance.
			Assert.Equal((points - 10).ToString(), Screen.Number(show, "Screen_Trade(Clone)/Camera/Anchor_Top/Panel/Numbers_Point"));
		}
	}
}
