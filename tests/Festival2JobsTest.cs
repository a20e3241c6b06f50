using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J7 (the goddess-war top's ranking and rewards, the opening and closing of a festival) and J31 (festival and gacha info web views).
public class Festival2JobsTest
{
	const string CloseNews = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 15";
	const string Top = "Screen_BattleOfficialTop(Clone)/Camera/Anchor/";
	const string ToTop = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Battle\nwait 20";
	const string Ranking = "Screen_BattleOfficialRanking(Clone)/Camera/Anchor/";
	const string Reward = "Screen_BattleOfficialReward(Clone)/Camera/Anchor/";

	[Fact]
	public void J7_RankingAndRewardsFromTheTop()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			game.Server.Player("1000001")["festival"] = new JObject { ["win_point"] = 120, ["begin_playback"] = 1 };
			string output = game.Play("1000001", Start, CloseNews, ToTop, "tap " + Top + "Common_Button/Button_Ranking", "wait 10", "show",
				"tap " + Ranking + "Button_Common/Button_Reward", "wait 10", "show", "tap " + Reward + "Panel_Button/Button_Point", "wait 3", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_RANKING", shows[0]);
			Assert.Contains("label " + Ranking + "Panel_Menu/Item_00/Parts_Label/Label_PlayerName \"[fff1dd]カオル\"", shows[0]);
			Assert.Contains("label " + Ranking + "Panel_Menu/Item_00/Parts_Label/Label_Point \"[5a4023]150Pt\"", shows[0]);
			Assert.Contains("label " + Ranking + "Panel_Menu/Item_01/Parts_Label/Label_Point \"[005982]120Pt\"", shows[0]);	// the player, second
			Assert.Contains("texture " + Ranking + "Panel_Menu/Item_01/Parts_Window/Rank_Icon num_60100_02_blue", shows[0]);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_REWARD", shows[1]);	// ranks 1 and 2-10
			Assert.Contains("label " + Reward + "Panel_Menu/Item_00/Parts_Label/Label_RewardNum0 \"×5,000\"", shows[1]);
			Assert.Equal("210", Screen.Number(shows[1], Reward + "Panel_Menu/Item_01/Parts_Numbers/Numbers_Start") + Screen.Number(shows[1], Reward + "Panel_Menu/Item_01/Parts_Numbers/Numbers_End"));
			Assert.Equal("300", Screen.Number(shows[2], Reward + "Panel_Menu/Item_00/Parts_Numbers/Numbers_Start"));	// points 300, then 100: reached
			Assert.DoesNotContain(Reward + "Panel_Menu/Item_00/Parts_Icon/Icon_ItemGet", shows[2]);
			Assert.Contains("sprite " + Reward + "Panel_Menu/Item_01/Parts_Icon/Icon_ItemGet", shows[2]);
		}
	}

	[Fact]
	public void J31_FestivalAndGachaInfoWebViews()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			string web = "webview WebViewObject http://127.0.0.1:" + game.Server.Port + "/webview/";
			string output = game.Play("1000001", Start, CloseNews, ToTop, "tap " + Top + "Common_Button/Button_Guide", "wait 5", "show",
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 5", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop", "wait 10", "tap Screen_GachaList(Clone)/Camera/Anchor/Panel_Menu/Menu_2", "wait 5",
				"tap DIALOG_GACHA_CHECK/Anchor_Bottom/Button_Common/Button_Comparatively", "wait 5", "show",
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 5", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_TOP\ndialogs: DIALOG_WEB_VIEW_MAINETENANCE_INFO", shows[0]);
			Assert.Contains(web + "vhs_DiallogWebViewFiestaInfo.html visible", shows[0]);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_TOP\ndialogs: \n", shows[1]);
			Assert.DoesNotContain("\nwebview ", shows[1]);
			Assert.Contains("dialogs: DIALOG_GACHA_CHECK DIALOG_WEB_VIEW_MAINETENANCE_INFO", shows[2]);
			Assert.Contains(web + "vhs_DiallogWebViewGachaOffer.html?appver=", shows[2]);
			Assert.DoesNotContain("\nwebview ", shows[3]);
			Assert.Contains("dialogs: DIALOG_GACHA_CHECK\n", shows[3]);
		}
	}
	[Fact]
	public void J7_FestivalClosingRewardsThenOpeningAndGroup()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int tickets = (int?)user["item"].FirstOrDefault(i => (int)i["item_id"] == 1)?["num"] ?? 0;
			game.Server.Player("1000001")["festival"] = new JObject { ["win_point"] = 0, ["begin_playback"] = 0,
				["previous"] = new JObject { ["ID"] = 1, ["rank"] = 2, ["win_point"] = 300, ["end_playback"] = 0 } };
			string output = game.Play("1000001", Start, CloseNews, ToTop, "wait 30", "show",
				"tap DIALOG_FESTIVAL_RESULT/Anchor/Panel_Button/Button_Next", "wait 40", "show",
				"tap Screen_BattleOfficialGroup(Clone)/Camera/Anchor/Button_Common/Button_Next", "wait 20", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.StartsWith("SCREEN_FESTIVAL_RESULT\ndialogs: DIALOG_FESTIVAL_RESULT", shows[0]);
			Assert.Contains("label DIALOG_FESTIVAL_RESULT/Anchor/Panel_Rank/Label_RankNum \"2\"", shows[0]);
			Assert.Equal("300", Screen.Number(shows[0], "DIALOG_FESTIVAL_RESULT/Anchor/Panel_Numbers/Numbers_VictoryPoint"));
			Assert.Contains("Pos_RankingReward/Festival_RewardResultPlate(Clone)/Parts_Label/Label_RewardNum0 \"×2\"", shows[0]);	// ranks 2-10: two tickets
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_GROUP", shows[1]);
			Assert.Contains("label Screen_BattleOfficialGroup(Clone)/Camera/Anchor/Panel_Menu/Item_00/Parts_Label/Label_PlayerName \"[fff1dd]カオル\"", shows[1]);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_TOP", shows[2]);
			Assert.Equal(tickets + 2, (int?)user["item"].FirstOrDefault(i => (int)i["item_id"] == 1)?["num"] ?? 0);
		}
	}
}
