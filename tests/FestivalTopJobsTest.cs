/*
 * Checks the goddess-war top for a player who has not seen the running festival's opening, then
 * the festival and gacha info web views. Each test splits its output on "screen: " and drops what
 * precedes the first, so shows[i] is the i-th `show` block in command order; an extra or missing
 * show shifts every index after it. Web view asserts are built from the local server's port.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J7 (the goddess-war top's ranking and rewards, the opening of a festival) and J31 (festival and gacha info web views).
public class FestivalTopJobsTest
{
	const string CloseNews = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 15";
	const string Top = "Screen_BattleOfficialTop(Clone)/Camera/Anchor/";
	/// <summary>
	/// Only the footer's battle button, with no show, so the opening's group screen is the first
	/// show taken.
	/// </summary>
	const string ToTop = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Battle\nwait 20";
	const string Ranking = "Screen_BattleOfficialRanking(Clone)/Camera/Anchor/";
	const string Reward = "Screen_BattleOfficialReward(Clone)/Camera/Anchor/";

	// カオル (1000002, 150 points in the running festival) has not seen its opening: the top shows it once, then the group
	[Fact]
	public void J7_OpeningGroupRankingAndRewardsFromTheTop()
	{
		using (Game game = new Game())
		{
			game.Play("1000002", Start);
			// Group screen, its Next to the top, ranking, rewards, then the rewards' point tab.
			string output = game.Play("1000002", Start, CloseNews, ToTop, "wait 10", "show",
				"tap Screen_BattleOfficialGroup(Clone)/Camera/Anchor/Button_Common/Button_Next", "wait 20", "show",
				"tap " + Top + "Common_Button/Button_Ranking", "wait 10", "show",
				"tap " + Ranking + "Button_Common/Button_Reward", "wait 10", "show", "tap " + Reward + "Panel_Button/Button_Point", "wait 3", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			// The SetScreen line shows the opening screen was set although no show is taken while
			// it is up.
			Assert.Contains("SetScreen = SCREEN_FESTIVAL_OPEN\n", output);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_GROUP", shows[0]);
			Assert.Contains("label Screen_BattleOfficialGroup(Clone)/Camera/Anchor/Panel_Menu/Item_00/Parts_Label/Label_PlayerName \"[fff1dd]ユウキ\"", shows[0]);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_TOP", shows[1]);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_RANKING", shows[2]);
			Assert.Contains("label " + Ranking + "Panel_Menu/Item_00/Parts_Label/Label_Point \"[005982]150Pt\"", shows[2]);	// the player, first
			Assert.Contains("texture " + Ranking + "Panel_Menu/Item_00/Parts_Window/Rank_Icon num_60100_01_blue", shows[2]);
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_REWARD", shows[3]);	// ranks 1 and 2-10
			Assert.Contains("label " + Reward + "Panel_Menu/Item_00/Parts_Label/Label_RewardNum0 \"×5,000\"", shows[3]);
			// The second reward row's start and end concatenated: "2" and "10" give "210" for
			// ranks 2-10.
			Assert.Equal("210", Screen.Number(shows[3], Reward + "Panel_Menu/Item_01/Parts_Numbers/Numbers_Start") + Screen.Number(shows[3], Reward + "Panel_Menu/Item_01/Parts_Numbers/Numbers_End"));
			Assert.Equal("300", Screen.Number(shows[4], Reward + "Panel_Menu/Item_00/Parts_Numbers/Numbers_Start"));	// points 300, then 100: reached
			// 150 points have not reached the first row's 300, so it has no get icon.
			Assert.DoesNotContain(Reward + "Panel_Menu/Item_00/Parts_Icon/Icon_ItemGet", shows[4]);
			// The second row's 100 is reached, so it shows the get icon.
			Assert.Contains("sprite " + Reward + "Panel_Menu/Item_01/Parts_Icon/Icon_ItemGet", shows[4]);
		}
	}

	[Fact]
	public void J31_FestivalAndGachaInfoWebViews()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// The web view line a show prints, up to the page name.
			string web = "webview WebViewObject http://127.0.0.1:" + game.Server.Port + "/webview/";
			string output = game.Play("1000001", Start, CloseNews, ToTop, "tap " + Top + "Common_Button/Button_Guide", "wait 5", "show",
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 5", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop", "wait 10", "tap Screen_GachaList(Clone)/Camera/Anchor/Panel_Menu/Menu_2", "wait 5",
				"tap DIALOG_GACHA_CHECK/Anchor_Bottom/Button_Common/Button_Comparatively", "wait 5", "show",
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 5", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			// The top's guide button opens the festival info page over the top.
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_TOP\ndialogs: DIALOG_WEB_VIEW_MAINETENANCE_INFO", shows[0]);
			Assert.Contains(web + "vhs_DiallogWebViewFiestaInfo.html visible", shows[0]);
			// Back closes the dialog and removes the web view.
			Assert.StartsWith("SCREEN_BATTLE_OFFICIAL_TOP\ndialogs: \n", shows[1]);
			Assert.DoesNotContain("\nwebview ", shows[1]);
			// Gacha list Menu_2, then the check dialog's button opens the gacha offer page, with
			// an appver query, over that dialog.
			Assert.Contains("dialogs: DIALOG_GACHA_CHECK DIALOG_WEB_VIEW_MAINETENANCE_INFO", shows[2]);
			Assert.Contains(web + "vhs_DiallogWebViewGachaOffer.html?appver=", shows[2]);
			Assert.DoesNotContain("\nwebview ", shows[3]);
			// Back closes only the web view; the gacha check dialog stays.
			Assert.Contains("dialogs: DIALOG_GACHA_CHECK\n", shows[3]);
		}
	}
}
