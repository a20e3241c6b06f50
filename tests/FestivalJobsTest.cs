/*
 * Drives the Player through a goddess-war battle, the festival's closing and a formation edit,
 * checking both the printed `show` blocks and the player saved on the server. Each test plays a
 * bare Start first, reads the server's userdata, then plays a scripted run built from the path
 * constants below. `user` is fetched once and checked again after later runs, so those checks rely
 * on the server updating that same object in place. Screen.Number reads digit displays out of a
 * show block, and Num counts an item in the userdata. J7 then moves the server's day forward and
 * replays to reach the closing result.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J7, J18: a goddess-war battle from the footer, the goddess-war formation saved on the server.
public class FestivalJobsTest
{
	/// <summary>
	/// Play writes each argument with WriteLine, so the embedded newline lets one constant carry
	/// two commands: back out of the news web view that a start opens, then wait.
	/// </summary>
	const string CloseNews = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 15";
	/// <summary>
	/// Prefixes for the festival top and formation screens; commands and asserts add the control
	/// path after them.
	/// </summary>
	const string Top = "Screen_BattleOfficialTop(Clone)/Camera/Anchor/";
	const string Formation = "Screen_BattleOfficialFormation(Clone)/Camera/Anchor/";
	/// <summary>
	/// Goes from the town through the footer's battle button, takes a show of the top, then opens
	/// the formation.
	/// </summary>
	const string ToFormation = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Battle\nwait 20\nshow\ntap " + Top + "Panel_Button/Button_Battle\nwait 10";

	/// <summary>
	/// Gives the num of the first item entry with this item_id, or 0 when the userdata has no such
	/// entry.
	/// </summary>
	static int Num(JObject user, int id)
	{
		return user["item"].Where(i => (int)i["item_id"] == id).Select(i => (int)i["num"]).DefaultIfEmpty(0).First();
	}

	[Fact]
	public void J7_FestivalBattleGivesPointsRankAndRewards()
	{
		using (Game game = new Game())
		{
			// A bare run, so the money and ticket counts read next are the ones before the battle.
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int money = Num(user, 999), tickets = Num(user, 1);
			string output = game.Play("1000001", Start, CloseNews, ToFormation, "show",
				"tap " + Formation + "Panel_Button/Button_Next", "wait 10", "show",
				"tap Screen_BattleOfficialSelectContender(Clone)/Camera/Anchor/Panel_Menu/Item_00", "wait 10",
				"tap Screen_BattleOfficialConfirm(Clone)/Camera/Anchor/Panel_Button/Button_BattleStart", "wait 60", "show",
				"tap DIALOG_BATTLE_OFFICIAL_SCORE_RESULT/Anchor/Common_Button/Button_Ok", "wait 30", "show",
				"tap DIALOG_BATTLE_OFFICIAL_RESULT/Anchor/Common_Button/Button_Ok", "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 20", "show");
			// Cuts the first show of the top, from its screen line up to the next one; the win
			// points shown there predate the battle.
			int at = output.IndexOf("screen: SCREEN_BATTLE_OFFICIAL_TOP");
			string top = output.Substring(at, output.IndexOf("screen: ", at + 1) - at);
			Assert.Equal("0", Screen.Number(top, Top + "Panel_Numbers/Numbers_WinPoint"));
			Assert.Contains("label Screen_BattleOfficialSelectContender(Clone)/Camera/Anchor/Panel_Menu/Item_00/Parts_Label/Label_PlayerName \"カオル\"", output);
			Assert.Contains("texture DIALOG_BATTLE_OFFICIAL_SCORE_RESULT/Anchor/Panel_Board/Result_Board font_festivalbattle_perfect", output);	// 12 against the vacancy npc's 12
			// Cuts the result dialog's show out of the output, from its dialogs line up to the
			// next screen line, so the money check reads only that dialog.
			string result = output.Substring(output.IndexOf("dialogs: DIALOG_BATTLE_OFFICIAL_RESULT"));
			result = result.Substring(0, result.IndexOf("screen: "));
			Assert.Equal("500", Screen.Number(result, "DIALOG_BATTLE_OFFICIAL_RESULT/Anchor/Panel_Numbers/Numbers_Money"));
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"勝利ポイント 100 達成！\n\n祭りチケット × 1\n", output);	// the 100Pt reward
			// The 100-point reward is delivered as a present of one item 1.
			Assert.Contains(game.Server.Player("1000001")["presents"], p => (int)p["item_id"] == 1 && (int)p["num"] == 1);
			string last = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_BATTLE_OFFICIAL_TOP", last);
			Assert.Equal("100", Screen.Number(last, Top + "Panel_Numbers/Numbers_WinPoint"));
			Assert.Equal("2", Screen.Number(last, Top + "Panel_Numbers/Numbers_Rank"));	// カオル has 150
			Assert.Equal(100, (int)game.Server.Player("1000001")["festival"]["win_point"]);
			// Battle money goes straight into the userdata, matching the 500 the result dialog
			// showed.
			Assert.Equal(money + 500, Num(user, 999));
			// The battle used one item 1: with 3 tickets before, 2 remain.
			Assert.Equal(tickets - 1, Num(user, 1));
			Assert.Contains("label " + Formation + "Panel_Label/Label_Title_Day \"春の女神祭 1日目\"", output);	// begun a day before the start
			game.Server.SetToday("+7");	// past the festival's end, as `today +7` typed to the server sets it
			// A bare run after the day change.
			game.Play("1000001", Start);
			string menu = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_";
			// The footer's battle button opens the closing first; after Next, going to the map and
			// back to battle shows whether the closing appears a second time.
			output = game.Play("1000001", Start, CloseNews, menu + "Battle", "wait 30", "show", "tap DIALOG_FESTIVAL_RESULT/Anchor/Panel_Button/Button_Next", "wait 30",
				menu + "Map", "wait 20", menu + "Battle", "wait 30", "show");
			// Adding 8 skips "screen: ", so the first show must be the festival result.
			Assert.StartsWith("SCREEN_FESTIVAL_RESULT", output.Substring(output.IndexOf("screen: ") + 8));
			string closing = output.Substring(output.IndexOf("screen: "));
			Assert.Contains("label DIALOG_FESTIVAL_RESULT/Anchor/Panel_Rank/Label_RankNum \"2\"", closing);
			Assert.Equal("100", Screen.Number(closing, "DIALOG_FESTIVAL_RESULT/Anchor/Panel_Numbers/Numbers_VictoryPoint"));
			Assert.Contains("Pos_RankingReward/Festival_RewardResultPlate(Clone)/Parts_Label/Label_RewardNum0 \"×2\"", closing);	// ranks 2-10: two tickets
			// One ticket spent in the battle and two from rank 2's reward: 3 before the battle
			// gives 4 here.
			Assert.Equal(tickets + 1, Num(user, 1));
			Assert.Single(output.Split('\n'), l => l.EndsWith("SetScreen = SCREEN_FESTIVAL_RESULT"));	// the closing once
			Assert.DoesNotContain("mask up", output);	// the footer's taps taken
			// The second footer tap reaches the top rather than the closing.
			Assert.Contains("screen: SCREEN_BATTLE_OFFICIAL_TOP", Game.LastShow(output));
		}
	}

	[Fact]
	public void J18_FormationSavedOnTheServer()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			// Sets the recommended formation, confirms its dialog, opens the first plate's job
			// list, picks MENU_001, then sets the recommended equipment from the formation screen.
			string output = game.Play("1000001", Start, CloseNews, ToFormation,
				"tap " + Formation + "Panel_Button/Button_EditRecommend", "wait 10", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 5",
				"tap " + Formation + "Panel_Plate/Item_00", "wait 10", "show",
				"tap Screen_JobListFormation(Clone)/Camera/Anchor/Panel_Menu/MENU_001", "wait 10", "show",
				"tap " + Formation + "Panel_Button/Button_EquipRecommend", "wait 10", "show");
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"おすすめ編成を設定しました\"", output);
			Assert.Contains("screen: SCREEN_FORMATIONJOBLIST", output);
			string last = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_BATTLE_OFFICIAL_FORMATION", last);
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"おすすめ装備を設定しました\"", last);	// equip/wear answered
			// The leader is the job whose musume_unique is the formation's first slot.
			JToken leader = user["job_musume"].First(m => (string)m["musume_unique"] == (string)user["formation"][0]);
			Assert.Contains("texture " + Formation + "Panel_Plate/Item_00/Parts_JobIcon/Festival_JobImage(Clone)/Image icon_pc_" + leader["job_id"], last);
			Assert.Contains(leader["avatar_costume"], a => (int)a["item_id"] != 0);	// the recommended equipment worn raises the params
			// The plate's shown param_1 exceeds the leader's stored param_1, which the worn
			// equipment adds to.
			Assert.True(int.Parse(Screen.Number(last, Formation + "Panel_Plate/Item_00/Parts_Numbers/Numbers_Param_1")) > (int)leader["param_1"]);
			// The other four slots are saved as empty strings.
			Assert.Equal(new[] { "", "", "", "" }, user["formation"].Skip(1).Select(u => (string)u));
		}
	}
}
