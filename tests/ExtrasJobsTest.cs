/*
 * Covers smaller menu features for player 1000001: sorting and opening items in the item list,
 * restoring AP by sharing, and opening and closing the community and offerwall entries of the sub
 * menu. Menu chains Start, closing the news and opening the sub menu, and Item picks a sub menu
 * entry by its two-digit index. Each test plays Start once beforehand, then a second run whose
 * output is split or cut at "screen: " dumps for the checks.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Open parts of jobs J27 (item list: sort and detail), J13 (recover AP by sharing), J30 (community, offerwall).
public class ExtrasJobsTest
{
	const string News = "DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back";
	const string Menu = Start + "\ntap " + News + "\nwait 15\ntap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu\nwait 10";
	const string Item = "tap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_";

	[Fact]
	public void J27_ItemListSortsByTheChoiceAndItemDetailOpens()
	{
		const string list = "Screen_ItemList(Clone)/Camera/Anchor/", sort = "DIALOG_SORT/Anchor/Panel_Menu/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Items 601 and 602 are read from the server's item table, so their names and texts
			// are not hard-coded.
			JToken amulet = game.Server.Table("item").First(i => (int)i["ID"] == 601), cat = game.Server.Table("item").First(i => (int)i["ID"] == 602);
			int[] ids = game.Server.Table("item").Select(i => (int)i["ID"]).ToArray();	// the list's buttons are Item_<index in the order shown>
			// first counts the ids below 601, which is its index in ascending order; last counts
			// those above it, its index highest first. E.g. ids 1..10 and 601..605 give "10" and
			// "04".
			string first = ids.Count(id => id < 601).ToString("D2"), last = ids.Count(id => id > 601).ToString("D2");
			string output = game.Play("1000001", Menu, Item + "01", "wait 10",
				"tap " + list + "Button_Common/Button_Sort", "wait 5", "show", "tap " + sort + "Button_04", "wait 5", "show",
				"tap " + list + "Button_Common/Button_Sort", "wait 5", "show", "tap " + sort + "Button_00", "wait 5", "show",
				"tap " + list + "Panel_Menu/Item_" + first, "wait 5", "show", "tap DIALOG_ITEM_DETAIL/Anchor/Panel_Button/Button_Ok", "wait 5", "show");
			// Dropping the text before the first dump leaves one entry per show, so shows[0] to
			// shows[5] are the six dumps in script order.
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.StartsWith("SCREEN_ITEMLIST\ndialogs: DIALOG_SORT\n", shows[0]);
			Assert.Contains("sprite " + sort + "Button_00/Background button_sort_on", shows[0]);
			Assert.Contains("label " + sort + "Button_04/Label \"戦闘高い順\"", shows[0]);
			Assert.DoesNotContain(sort + "Button_02", shows[0]);	// no sort by physical for this type
			Assert.StartsWith("SCREEN_ITEMLIST\ndialogs: \n", shows[1]);	// by fighting: the highest id first
			Assert.Contains("label " + list + "Panel_Menu/Item_" + last + "/Label_Name \"" + amulet["item_name"] + "\"", shows[1]);
			// Sorted by fighting, 602's name comes before 601's; in acquisition order (shows[3])
			// 601 comes first.
			Assert.True(shows[1].IndexOf("\"" + cat["item_name"] + "\"") < shows[1].IndexOf("\"" + amulet["item_name"] + "\""));
			Assert.Contains("sprite " + sort + "Button_04/Background button_sort_on", shows[2]);	// the choice is kept
			Assert.Contains("sprite " + sort + "Button_00/Background button_sort_off", shows[2]);
			Assert.Contains("label " + list + "Panel_Menu/Item_" + first + "/Label_Name \"" + amulet["item_name"] + "\"", shows[3]);	// in acquisition order
			Assert.True(shows[3].IndexOf("\"" + amulet["item_name"] + "\"") < shows[3].IndexOf("\"" + cat["item_name"] + "\""));
			Assert.StartsWith("SCREEN_ITEMLIST\ndialogs: DIALOG_ITEM_DETAIL\n", shows[4]);
			Assert.Contains("label DIALOG_ITEM_DETAIL/Anchor/Panel_Label/Label_Name \"" + amulet["item_name"] + "\"", shows[4]);
			Assert.Contains("label DIALOG_ITEM_DETAIL/Anchor/Panel_Label/Label_Text \"" + amulet["item_text"] + "\"", shows[4]);
			Assert.StartsWith("SCREEN_ITEMLIST\ndialogs: \n", shows[5]);
		}
	}

	[Fact]
	public void J13_SharingOnceRestoresAp()
	{
		const string town = "tap Map/Camera/Anchor/Panel/Map/Button_Building_001\nwait 10\ntap Screen_Arbeit(Clone)/Camera/Anchor/Panel_Menu/MENU_00\nwait 5\ntap DIALOG_ARBEIT_DETAIL/Anchor/Common_Button/Button_Accept\nwait 5";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			// AP is set to 5 in the server's JSON and its stamp to now, so the town job opens the
			// shortage dialog.
			user["ap"]["current"] = 5;
			game.Server.Player("1000001")["ap_stamp"] = GameServer.Server.Now();
			string output = game.Play("1000001", Start, "tap " + News, "wait 15", town, "show",
				"tap DIALOG_AP_SHORTAGE/Anchor/SendMessageSNS/Button_Twitter", "wait 10", "show");
			string shortage = output.Substring(output.IndexOf("screen: "));
			Assert.Contains("dialogs: DIALOG_ARBEIT_DETAIL DIALOG_AP_SHORTAGE\n", shortage);
			Assert.Contains("label DIALOG_AP_SHORTAGE/Anchor/SendMessageSNS/Panel_Label/Label_Message \"みんなに知らせてＡＰ(30)回復！\"", shortage);
			Assert.Equal(35, (int)user["ap"]["current"]);	// 5 + the share's 30
			// The 300 window allows for the time the run took.
			Assert.True(GameServer.Server.Now() - (long)user["sns_stamp"] < 300);	// the share is stamped
			string shared = Game.LastShow(output);
			// After sharing, only the job detail remains open, and the status bar reads the new
			// 35.
			Assert.Contains("dialogs: DIALOG_ARBEIT_DETAIL\n", shared);
			Assert.Equal("35", Screen.Number(shared, "MainStatus/Camera/Anchor/MainStatus/Panel_Numbers/Numbers_Ap_Now"));
		}
	}

	[Fact]
	public void J30_CommunityAndOfferwallOpenAndClose()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Entries 13 and 14 are opened in turn, each followed by a show, then entry 01 to
			// prove the menu still takes taps.
			string output = game.Play("1000001", Menu, Item + "13", "wait 5", "show", Item + "14", "wait 5", "show", Item + "01", "wait 10", "show");
			string community = output.Substring(output.IndexOf("screen: "));	// opened and closed at once: music back, no dialog
			Assert.StartsWith("screen: SCREEN_SUBMENU\ndialogs: \nsound SoundController VHS_BGM01_MST_LP volume 0.5\n", community);
			Assert.Contains("BUTTON:Item_14 )", community);	// the offerwall, then the menu answers again (its mask released)
			// The output must never log a mask being raised anywhere in the run.
			Assert.DoesNotContain("mask up", output);
			Assert.Contains("screen: SCREEN_ITEMLIST\n", Game.LastShow(output));	// the menu answers again
		}
	}
}
