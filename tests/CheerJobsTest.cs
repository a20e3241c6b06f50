/*
 * Checks two battle features for player 1000001: accepting cheer requests from the official
 * battle's help list, and winning a battle in the AP campaign. Each test is a scripted run
 * followed by checks on the dumped screen text and on the server's player JSON (cheers, items,
 * presents, apcampaign). Both tests start once to use up the first start of the day, then start
 * again and close the news web view before moving on. Num reads item counts, so stored totals can
 * be compared before and after the run.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J8, J9: cheering in the goddess war (footer Battle), the AP campaign (the map's campaign banner).
public class CheerJobsTest
{
	/// <summary>
	/// Closes the news dialog that the second start opens; both tests use it.
	/// </summary>
	const string CloseNews = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 30";

	/// <summary>
	/// Returns the num of the first item entry with the given id, or 0 when there is none;
	/// DefaultIfEmpty keeps First from throwing on a missing item.
	/// </summary>
	static int Num(JObject user, int id)
	{
		return user["item"].Where(i => (int)i["item_id"] == id).Select(i => (int)i["num"]).DefaultIfEmpty(0).First();
	}

	[Fact]
	public void J8_CheersListedAndAccepted()
	{
		const string help = "Screen_BattleOfficialCheerHelpList(Clone)/Camera/Anchor/";
		const string reply = "Screen_BattleOfficialCheerReplyList(Clone)/Camera/Anchor/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Fetched before the run; its cheers and presents are read at the end from this same
			// reference.
			JObject player = game.Server.Player("1000001");
			// Accepts the first cheer, then tries the second, which is refused, and finally opens
			// the reply list.
			string output = game.Play("1000001", Start, CloseNews,
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Battle", "wait 10",
				"tap Screen_BattleOfficialTop(Clone)/Camera/Anchor/Common_Button/Button_Help", "wait 10", "show",
				"tap Screen_BattleOfficialCheerTop(Clone)/Camera/Anchor/Panel_Button/Button_Cheer", "wait 10", "show",
				"tap " + help + "Panel_Menu/Item_00/Parts_Button/Button_Cheer_00", "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 5",
				"tap " + help + "Panel_Menu/Item_01/Parts_Button/Button_Cheer_01", "wait 5", "show",	// no ticket left
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 5",
				"tap " + help + "Common_Button/Button_List", "wait 10", "show");
			Assert.Contains("label Screen_BattleOfficialCheerTop(Clone)/Camera/Anchor/Panel_Label/Label_NextBonusText \"あと1人の応援で勝ち点5%アップ\"", output);
			// The cut starts at the help list's first dump, so both names are checked as the list
			// is first shown.
			string list = output.Substring(output.IndexOf("screen: SCREEN_BATTLE_OFFICIAL_CHEER_HELP_LIST"));
			Assert.Contains("label " + help + "Panel_Menu/Item_00/Parts_Label/Label_PlayerName \"カオル\"", list);
			Assert.Contains("label " + help + "Panel_Menu/Item_01/Parts_Label/Label_PlayerName \"ユウキ\"", list);
			Assert.Contains("label " + help + "Panel_Label/Label_ReplyHelpNum \"応援した人数：0人\"", list);
			// The first dump with a common dialog open is the one after accepting Item_00, so its
			// board is stamped and the count reads 1.
			string accepted = list.Substring(list.IndexOf("dialogs: DIALOG_COMMON"));
			Assert.Contains("sprite " + help + "Panel_Menu/Item_00/Parts_Board/Board_StileCheer board_stilecheer", accepted);
			Assert.Contains("button " + help + "Panel_Menu/Item_01/Parts_Button/Button_Cheer_01 enabled", accepted);
			Assert.Contains("label " + help + "Panel_Label/Label_ReplyHelpNum \"応援した人数：1人\"", accepted);
			Assert.Contains("応援している人数合計：1人\n\nAPドリンク × 1", accepted);
			// The next screen dump after that point is the second attempt, whose dialog reports
			// the shortage.
			Assert.Contains("救援チケットが足りません", accepted.Substring(accepted.IndexOf("screen: ")));
			string last = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_BATTLE_OFFICIAL_CHEER_REPLY_LIST", last);
			Assert.Contains("label " + reply + "Panel_Menu/Item_00/Parts_Label/Label_PlayerName \"カオル\"", last);
			Assert.DoesNotContain("ユウキ", last);
			// Only the first cheer is stored as accepted, item 501 is left at 0, and one of item
			// 10 arrives as a present.
			Assert.Equal(1, (int)player["cheers"][0]["is_accept"]);
			Assert.Equal(0, (int)player["cheers"][1]["is_accept"]);
			Assert.Equal(0, Num((JObject)player["userdata"], 501));
			Assert.Contains(player["presents"], p => (int)p["item_id"] == 10 && (int)p["num"] == 1 && (string)p["message"] == "応援報酬");
		}
	}

	[Fact]
	public void J9_ApCampaignBattleCountsAndRewards()
	{
		const string top = "Screen_ApCampaignTop(Clone)/Camera/Anchor/";
		const string reward = "Screen_ApCampaignReward(Clone)/Camera/Anchor/Panel_Menu/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject player = game.Server.Player("1000001"), user = (JObject)player["userdata"];
			// Item 999's count before the run is the base for the final pay check.
			int money = Num(user, 999);
			// The first campaign battle is tried with no event point and refused; a campaign job
			// then earns points, and the second battle is won.
			string output = game.Play("1000001", Start, CloseNews,
				"tap Screen_Map(Clone)/Camera/Anchor/Panel_Button/Button_Campaign", "wait 10",
				"tap " + top + "Panel_Menu/Button_Selection", "wait 5",	// no event point yet
				"tap DIALOG_BATTLE_PREPARE/Anchor/Common_Button/Button_Accept", "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 5", "tap DIALOG_BATTLE_PREPARE/Anchor/Common_Button/Button_Back", "wait 5",
				"tap " + top + "Panel_Menu/Button_Arbeit", "wait 5", "show",
				"tap DIALOG_ARBEIT_DETAIL/Anchor/Common_Button/Button_Accept", "wait 30", "show",
				"tap DIALOG_ARBEIT_RESULT/Anchor/Common_Button/Button_Ok", "wait 10",
				"tap Screen_Map(Clone)/Camera/Anchor/Panel_Button/Button_Campaign", "wait 10",
				"tap " + top + "Panel_Menu/Button_Selection", "wait 5", "show",
				"tap DIALOG_BATTLE_PREPARE/Anchor/Common_Button/Button_Accept", "wait 60",
				"tap DIALOG_BATTLE_RESULT/Anchor/Common_Button/Button_Ok", "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 20",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10", "show",	// the footer unlocked
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Map", "wait 20",
				"tap Screen_Map(Clone)/Camera/Anchor/Panel_Button/Button_Campaign", "wait 10", "show",
				"tap " + top + "Panel_Menu/Button_Reward", "wait 10", "show",
				"tap Screen_ApCampaignReward(Clone)/Camera/Anchor/Common_Button/Button_Back", "wait 10",
				"tap " + top + "Panel_Banner/Button_Gacha", "wait 10", "show");
			// Cutting the text at the job detail dump limits this to the refused first attempt.
			Assert.Contains("イベントポイントが不足しています", output.Substring(0, output.IndexOf("dialogs: DIALOG_ARBEIT_DETAIL")));
			// The job detail is shown before any win, so the campaign top there reads 0 wins and
			// one more to go.
			string first = output.Substring(output.IndexOf("dialogs: DIALOG_ARBEIT_DETAIL"));
			Assert.Contains("label " + top + "Panel_Label/Label_WinCount_Num \"0勝\"", first);
			Assert.Contains("label " + top + "Panel_Label/Label_Reward_Name \"APドリンク\"", first);
			Assert.Contains("label " + top + "Panel_Label/Label_Reward_Condition \"あと1勝\"", first);
			Assert.Contains("label DIALOG_ARBEIT_DETAIL/Anchor/Panel_Label/Label_Name \"ウェイトレス\"", first);
			Assert.Contains("label DIALOG_BATTLE_PREPARE/Anchor/Panel_Label/Label_ThemeName \"キャンペーン勝負\"", output);
			Assert.Contains("イベント報酬獲得！\n\nAPドリンク×2\n", output);
			Assert.Contains("screen: SCREEN_SUBMENU", output);
			// LastIndexOf picks the campaign top dump taken after the win.
			string again = output.Substring(output.LastIndexOf("screen: SCREEN_AP_CAMPAIGN_TOP"));
			Assert.Contains("label " + top + "Panel_Label/Label_WinCount_Num \"1勝\"", again);
			// For example, item 994 ending at 1 gives points 2: the job was a great success.
			int points = Num(user, 994) + 1;	// the campaign's job: 1 point, 2 on a great success; the battle spent one
			Assert.True(points == 1 || points == 2);
			string result = output.Substring(output.IndexOf("dialogs: DIALOG_ARBEIT_RESULT"));
			// The readout is searched only before the next dump, so no later number can match.
			Assert.Equal("p" + points, Screen.Number(result.Substring(0, result.IndexOf("screen: ")), "DIALOG_ARBEIT_RESULT/Anchor/Panel_Numbers/Numbers_Em"));
			// The top shows the points left after the battle, e.g. 1 after a 2-point job.
			Assert.Contains("label " + top + "Panel_Label/Label_Em_Num \"" + (points - 1) + "\"", again);
			Assert.Contains("label " + top + "Panel_Label/Label_Reward_Condition \"パーフェクト勝利あと1回\"", again);
			string rewards = output.Substring(output.IndexOf("screen: SCREEN_AP_CAMPAIGN_REWARD"));
			Assert.Contains("label " + reward + "Item_02/Parts_Label/Label_RewardCondition \"条件：3勝\"", rewards);
			Assert.Contains("sprite " + reward + "Item_00/Parts_Icon/Icon_ItemGet icon_itemget", rewards);
			// Only the reward dump, before the gacha list, is searched, so Item_01 must not be
			// marked as obtained.
			Assert.DoesNotContain(reward + "Item_01/Parts_Icon/Icon_ItemGet", rewards.Substring(0, rewards.IndexOf("screen: SCREEN_GACHALIST")));
			Assert.Contains("screen: SCREEN_GACHALIST\ndialogs: DIALOG_GACHA_CHECK", Game.LastShow(output));
			Assert.Equal(1, (int)player["apcampaign"]["1"]["win_cnt"]);
			// With a plain success, money rises by 300 + 550 = 850; a great success pays the job
			// 1100, a rise of 1400.
			Assert.Equal(money + 300 + (points == 2 ? 1100 : 550), Num(user, 999));	// the battle's and the job's pay
			Assert.Contains(player["presents"], p => (int)p["item_id"] == 10 && (int)p["num"] == 2 && (string)p["message"] == "キャンペーン報酬");
		}
	}
}
