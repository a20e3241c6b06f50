/*
 * Covers the present box, friends, and invite and serial codes, driving the client from the
 * SubMenu and checking both the screen dumps and the server's player records. Menu closes the news
 * and opens the SubMenu, ending at "Item_" so each test appends its entry index. J24 and J25 use
 * two players, because one player's action must appear in the other's record. Each test plays one
 * start to read baselines and then a second start with the steps under test.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J23, J24, J25: the present box, friends, invite and serial codes, all from the SubMenu.
public class SocialJobsTest
{
	const string Menu = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 5\n"
		+ "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu\nwait 10\ntap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_";
	/// <summary>
	/// Ok and HelpOk close the common or help dialog and then wait, so a test can chain several
	/// dismissals.
	/// </summary>
	const string Ok = "tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok\nwait 5";
	const string HelpOk = "tap DIALOG_HELP/Anchor/Panel_Button/Button_Ok\nwait 10";

	/// <summary>
	/// Sums every entry with the id across the whole player record, not only the first entry. A
	/// missing item sums to 0.
	/// </summary>
	static int Num(JObject player, int itemId)
	{
		return player["userdata"]["item"].Where(i => (int)i["item_id"] == itemId).Select(i => (int)i["num"]).Sum();
	}

	[Fact]
	public void J23_PresentsMoveIntoTheItems()
	{
		const string box = "Screen_Present(Clone)/Camera/Anchor/";
		using (Game game = new Game())
		{
			JObject player = game.Server.Player("1000001");
			game.Play("1000001", Start);
			int money = Num(player, 999), drinks = Num(player, 10);
			string output = game.Play("1000001", Start, Menu + "00", "wait 10", "show",
				"tap " + box + "Panel_Menu/Item_00/Item_00", "wait 10", "show", HelpOk,
				"tap " + box + "Panel_Bottom/Button_All", "wait 5", HelpOk, "show", HelpOk, "show");
			// Takes the first present-screen dump, cut at the next "screen: " marker; searching
			// from index 1 skips the marker this slice starts with.
			string first = output.Substring(output.IndexOf("screen: SCREEN_PRESENT"));
			first = first.Substring(0, first.IndexOf("screen: ", 1));
			Assert.Contains("label " + box + "Panel_Menu/Item_00/Label_Name \"APドリンク×2\"", first);
			Assert.Contains("label " + box + "Panel_Menu/Item_01/Label_Name \"お金×3000\"", first);
			Assert.Equal("29", Screen.Number(first, box + "Panel_Menu/Item_00/Numbers_Term"));	// days left: seeded today and yesterday
			Assert.Equal("28", Screen.Number(first, box + "Panel_Menu/Item_01/Numbers_Term"));
			// The first message comes from taking one present; the second comes from Button_All,
			// which then reports one item because the other present was already taken.
			Assert.Contains("label DIALOG_HELP/Anchor/Panel_Window/Label \"APドリンク×2\nを受け取りました\"", output);
			Assert.Contains("label DIALOG_HELP/Anchor/Panel_Window/Label \"1件のアイテムを受け取りました\"", output);
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
			// The presents array is emptied on the server, and both amounts land in the items.
			Assert.Empty(player["presents"]);
			Assert.Equal(drinks + 2, Num(player, 10));
			Assert.Equal(money + 3000, Num(player, 999));
		}
	}

	[Fact]
	public void J24_FriendsDeletedRequestedAndAccepted()
	{
		const string list = "Screen_FriendList(Clone)/Camera/Anchor/Panel_Menu/Friend_00/";
		const string search = "Screen_FriendSearch(Clone)/Camera/Anchor/";
		const string menu = "tap Screen_FriendMenu(Clone)/Camera/Anchor/Panel_Menu/Button_0";
		using (Game game = new Game())
		{
			// Both records are held so the test can check each side of the friendship.
			JObject yuki = game.Server.Player("1000001"), kaoru = game.Server.Player("1000002");
			game.Play("1000001", Start);
			// Deletes the only friend (confirm twice, cancel the follow-up), then searches by code
			// and sends a request to the found player.
			string output = game.Play("1000001", Start, Menu + "05", "wait 10", menu + "0", "wait 10", "show",
				"tap " + list + "Delete_00", "wait 5", Ok, Ok, "tap DIALOG_COMMON/Anchor/Panel_Button/Button_Cancel", "wait 10",
				menu + "2", "wait 10", "type " + search + "Panel_Input/Friend/Input I100000002",
				"tap " + search + "Button_Common/Button_Search", "wait 10", "show",
				"tap Screen_FriendSearchResult(Clone)/Camera/Anchor/Panel_Menu/Friend_01/Button_Entry", "wait 5", Ok, Ok);
			Assert.Contains("label " + list + "Label/Name \"カオル\"", output);
			Assert.Contains("label Screen_FriendSearchResult(Clone)/Camera/Anchor/Panel_Menu/Friend_01/Label/Name \"カオル\"", output);
			Assert.Empty(yuki["friends"]);
			// After the deletion, the request is stored only on the receiver's side, as a list
			// holding the sender's id.
			Assert.Equal(new[] { "100000001" }, kaoru["friend_requests"].Values<string>());
			// The second player accepts from the recommend screen, after which each friends list
			// holds the other's id.
			game.Play("1000002", Start);
			string accepted = game.Play("1000002", Start, Menu + "05", "wait 10", menu + "1", "wait 10", "show",
				"tap Screen_FriendRecommend(Clone)/Camera/Anchor/Panel_Menu/Friend_00/Entry_00", "wait 5", Ok, Ok);
			Assert.Contains("label Screen_FriendRecommend(Clone)/Camera/Anchor/Panel_Menu/Friend_00/Label/Name \"ユウキ\"", accepted);
			Assert.Equal(new[] { "100000002" }, yuki["friends"].Values<string>());
			Assert.Equal(new[] { "100000001" }, kaoru["friends"].Values<string>());
		}
	}

	[Fact]
	public void J25_InviteAndSerialCodesGiveRewardsWrongOnesRefused()
	{
		const string invite = "DIALOG_CODE_INVITE/Anchor/Panel_Button/";
		const string serial = "DIALOG_CODE_INPUT/Anchor/Panel_Button/";
		const string openInvite = "tap Screen_Campaign(Clone)/Camera/Anchor/Panel_Menu/Button_Campaign_03/Button_Input_Serial_Code\nwait 5";
		const string openSerial = "tap Screen_CampaignMenu(Clone)/Camera/Anchor/Panel_Menu/Item_1\nwait 5";
		using (Game game = new Game())
		{
			JObject yuki = game.Server.Player("1000001"), kaoru = game.Server.Player("1000002");
			game.Play("1000001", Start);
			// Enters a wrong invite code, then a valid one. It opens the invite rewards, taps one
			// and cancels, and goes back to the SubMenu. There it enters a wrong serial and then a
			// valid one, with a show after each attempt so the refusal and success messages can be
			// found.
			string output = game.Play("1000001", Start, Menu + "06", "wait 10",
				openInvite, "type " + invite + "Input I999", "tap " + invite + "Button_OK", "wait 5", "show", Ok,
				openInvite, "type " + invite + "Input I100000002", "tap " + invite + "Button_OK", "wait 5", HelpOk,
				"tap Screen_Campaign(Clone)/Camera/Anchor/Panel_Bottom/Button_Invitation_Remuneration", "wait 10", "show",
				"tap Screen_Invitation_remuneration(Clone)/Camera/Anchor/Panel_Menu/Item_00", "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Cancel", "wait 5",
				"tap Screen_Invitation_remuneration(Clone)/Camera/Anchor/Button_Back", "wait 10",
				"tap Screen_Campaign(Clone)/Camera/Anchor/Button_Common/Button_Back", "wait 10",
				"tap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_07", "wait 10",
				openSerial, "type " + serial + "Input 111", "tap " + serial + "Button_C", "wait 5", "show", Ok,
				openSerial, "type " + serial + "Input 123456", "tap " + serial + "Button_C", "wait 5", "show", HelpOk);
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"招待コードが見つかりません\"", output);
			Assert.Contains("label Screen_Invitation_remuneration(Clone)/Camera/Anchor/Panel_Menu/Item_00/Label_Name \"招待された\"", output);
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"宝石\"", output);		// the reward tapped
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"シリアルコードが違います\"", output);
			Assert.Contains("label DIALOG_HELP/Anchor/Panel_Window/Label_Title \"入力完了\"", output);
			// The accepted invite stores the inviter's id on the invited player.
			Assert.Equal("100000002", (string)yuki["userdata"]["invite_uid"]);
			Assert.Contains(yuki["presents"], p => (int)p["item_id"] == 997 && (int)p["num"] == 50);		// invited
			Assert.Contains(yuki["presents"], p => (int)p["item_id"] == 999 && (int)p["num"] == 1000);	// serial 記念コード
			// The inviter gets its own present, and its invite count rises to 1.
			Assert.Contains(kaoru["presents"], p => (int)p["item_id"] == 996 && (int)p["num"] == 100);	// the inviter
			Assert.Equal(1, (int)kaoru["invite_num"]);
		}
	}
}
