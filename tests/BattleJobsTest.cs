/*
 * Plays player 1000001 through a theme battle and a mission reward, asserting on the text dump of
 * shown screens and dialogs and on the server's JSON afterwards. Output is cut at the "screen: "
 * and "dialogs: " headers that begin each show, and Game.LastShow picks the final one.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J6, J22: a theme battle from the map, a mission reward from the map's mission board.
public class BattleJobsTest
{
	/// <summary>
	/// Same tap as ArbeitJobsTest's Town, with a longer wait after it.
	/// </summary>
	const string CloseNews = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 30";

	static int Num(JObject user, int id)
	{
		// num of the first entry with the item_id; DefaultIfEmpty makes it 0 when the player holds
		// none.
		return user["item"].Where(i => (int)i["item_id"] == id).Select(i => (int)i["num"]).DefaultIfEmpty(0).First();
	}

	[Fact]
	public void J6_ThemeBattleWonOnTheServersResult()
	{
		using (Game game = new Game("+4"))	// the girl's day 4, a battle day
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			// Item 999 is the money, item 10 the drink listed as APドリンク in J22; both are compared
			// after the battle.
			int money = Num(user, 999), drinks = Num(user, 10);
			string output = game.Play("1000001", Start, CloseNews,
				"tap Map/Camera/Anchor/Panel/Map/Button_Battle", "wait 20", "show",
				"tap Screen_BattleSelect(Clone)/Camera/Anchor/Panel_Menu/Item_00", "wait 5", "show",
				"tap DIALOG_BATTLE_PREPARE/Anchor/Common_Button/Button_Accept", "wait 60", "show",
				"tap DIALOG_BATTLE_RESULT/Anchor/Common_Button/Button_Ok", "wait 20", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10", "show");	// the footer unlocked
			Assert.Contains("screen: SCREEN_SUBMENU", Game.LastShow(output));
			// After checking the submenu, the output is cut before that show, so LastShow below
			// returns the map shown after the result dialog closed.
			output = output.Substring(0, output.LastIndexOf("screen: "));
			Assert.Contains("label Screen_BattleSelect(Clone)/Camera/Anchor/Panel_Menu/Item_00/Parts_Label/Label_Name \"体力勝負\"", output);
			Assert.Contains("label DIALOG_BATTLE_PREPARE/Anchor/Panel_Label/Label_ContenderName \"サクラ\"", output);
			// result starts at the battle result dialog; its 500 matches the +500 money asserted
			// on the server.
			string result = output.Substring(output.IndexOf("dialogs: DIALOG_BATTLE_RESULT"));
			Assert.Contains("texture DIALOG_BATTLE_RESULT/Anchor/Panel_Board/Result_Board font_princessbattlewin", result);	// 30-10 (the uniform's 10), 20-15, 20-30
			Assert.Equal("500", Screen.Number(result, "DIALOG_BATTLE_RESULT/Anchor/Panel_Numbers/Numbers_Money"));
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
			Assert.DoesNotContain("Map/Button_Battle", Game.LastShow(output));	// today's battle is over
			Assert.Equal(money + 500, Num(user, 999));
			Assert.Equal(drinks + 1, Num(user, 10));
			Assert.Equal(25, (int)user["musume"][0]["param_1"]);
			Assert.Equal(4, (int)user["musume"][0]["days"]);
			Assert.Equal(1, (int)game.Server.Player("1000001")["achievement"]["total_status"]["3"]);	// the mission "win a theme battle" cleared
		}
	}

	[Fact]
	public void J22_MissionRewardGoesToThePresentBox()
	{
		// Prefix of the mission board's rows, each a Mission_NN under it.
		const string mission = "Screen_Mission(Clone)/Camera/Anchor/Panel_Menu/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Opens Mission_03 to see an uncleared detail and backs out, then takes Mission_01's
			// reward and opens the present box as the submenu's first item.
			string output = game.Play("1000001", Start, CloseNews,
				"tap Screen_Map(Clone)/Camera/Anchor/Panel_Button/Button_Mission", "wait 10", "show",
				"tap " + mission + "Mission_03", "wait 5", "show", "tap DIALOG_MISSION_DETAIL/Anchor/Common_Button/Button_Back", "wait 5",
				"tap " + mission + "Mission_01", "wait 5", "show",
				"tap DIALOG_MISSION_DETAIL/Anchor/Common_Button/Button_Reward", "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 10", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10", "tap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_00", "wait 10", "show");
			string list = output.Substring(output.IndexOf("screen: SCREEN_MISSION"));
			Assert.Contains("sprite " + mission + "Mission_01/Sprite_Complete mission_complete", list);
			Assert.Contains("label " + mission + "Mission_03/Label_Name \"テーマバトルに勝とう\"", list);
			// The first detail dialog, Mission_03's, cut at the next show header.
			string notCleared = output.Substring(output.IndexOf("dialogs: DIALOG_MISSION_DETAIL"));
			notCleared = notCleared.Substring(0, notCleared.IndexOf("screen: "));
			Assert.Contains("Label_Name \"テーマバトルに勝とう\"", notCleared);
			Assert.DoesNotContain("Button_Reward", notCleared);	// not cleared: no reward button
			// Mission_01's detail lists two of item 10 as its reward.
			Assert.Contains("label DIALOG_MISSION_DETAIL/Anchor/Panel_Item/Slot_01/Item_10/Num/Label \"×2\"", output);
			Assert.Contains("報酬を獲得しました。", output);
			string box = Game.LastShow(output);	// the reward listed with the two seeded presents, newest first
			Assert.Contains("label Screen_Present(Clone)/Camera/Anchor/Panel_Menu/Item_00/Label_Name \"APドリンク×2\"", box);
			Assert.Contains("label Screen_Present(Clone)/Camera/Anchor/Panel_Menu/Item_02/Label_Name \"お金×3000\"", box);
			// last is the show before the final one: the mission board after the reward, with no
			// dialog open.
			string last = output.Substring(0, output.LastIndexOf("screen: "));
			last = last.Substring(last.LastIndexOf("screen: "));
			Assert.Contains("screen: SCREEN_MISSION\ndialogs: \n", last);
			Assert.DoesNotContain(mission + "Mission_01", last);	// received missions are hidden
			JObject player = game.Server.Player("1000001");
			// Status 2, the value J4 reads as reached and received.
			Assert.Equal(2, (int)player["achievement"]["total_status"]["1"]);
			Assert.Contains(player["presents"], p => (int)p["item_id"] == 10 && (int)p["num"] == 2 && (string)p["message"] == "はじめてのアルバイト");
		}
	}
}
