/*
 * Drives player 1000001 through scripted taps and waits, then checks both the text dump of the
 * shown screens and dialogs and the server's saved JSON. Each test plays Start once, edits the
 * player's server data, and plays again with the steps, so the second run sees the edited values.
 * Output is cut at its "screen: " and "dialogs: " headers so an assertion looks at one show only.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J4 (part-time job in a building, with the AP-full notification of J37) and J13 (recover AP with an item).
public class ArbeitJobsTest
{
	// the first map of a start shows the news (closed by its back button) and then the new-day popup (closes itself)
	const string Town = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 15";
	/// <summary>
	/// Taps building 001 (building_id 1 on the server in J4), then the first job on Screen_Arbeit,
	/// which the detail dialog names ウェイトレス.
	/// </summary>
	const string Waitress = "tap Map/Camera/Anchor/Panel/Map/Button_Building_001\nwait 10\ntap Screen_Arbeit(Clone)/Camera/Anchor/Panel_Menu/MENU_00\nwait 5";
	const string Accept = "tap DIALOG_ARBEIT_DETAIL/Anchor/Common_Button/Button_Accept";
	const string Status = "MainStatus/Camera/Anchor/";

	static JObject User(Game game)
	{
		return (JObject)game.Server.Player("1000001")["userdata"];
	}
	/// <summary>
	/// Takes num of the first entry with the item_id, or 0 when the player holds none; id 999 is
	/// read as money.
	/// </summary>
	static int Item(JObject user, int id) { return user["item"].Where(i => (int)i["item_id"] == id).Select(i => (int)i["num"]).FirstOrDefault(); }

	[Fact]
	public void J4_ArbeitSpendsApPaysMoneyAndRaisesTheBuilding()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject cafe = game.Server.Player("1000001")["buildings"].Cast<JObject>().First(b => (int)b["building_id"] == 1);
			cafe["exp"] = 299;	// one exp short of level 3
			JObject user = User(game);
			// Read before the play so the asserts below check differences: AP -10, param_1003 +5,
			// money +550 or +1100.
			int ap = (int)user["ap"]["current"], money = Item(user, 999), stress = (int)user["musume"][0]["param_1003"];
			string output = game.Play("1000001", Start, Town, Waitress, "show", Accept, "wait 30", "show",
				"tap DIALOG_ARBEIT_RESULT/Anchor/Common_Button/Button_Ok", "wait 10", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 10", "show",
				"tap Map/Camera/Anchor/Panel/Map/Button_Building_001", "wait 10", "show", "tap Screen_Arbeit(Clone)/Camera/Anchor/Common_Button/Button_Detail", "wait 5",
				"tap DIALOG_MISSION_DETAIL/Anchor/Common_Button/Button_Reward", "wait 5", "tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 5", "show");
			const string mission = "label Screen_Arbeit(Clone)/Camera/Anchor/Panel_Label/Label_";
			Assert.Contains(mission + "NextMissionText \"あと1レベルでミッション達成\"", output);	// the cafe's level mission (J22)
			string detail = output.Substring(output.IndexOf("dialogs: DIALOG_ARBEIT_DETAIL"));
			Assert.Contains("label DIALOG_ARBEIT_DETAIL/Anchor/Panel_Label/Label_Name \"ウェイトレス\"", detail);
			// The AP number renders a minus as 'm', so "m10" becomes "-10" for the compare.
			Assert.Equal("-10", Screen.Number(detail, "DIALOG_ARBEIT_DETAIL/Anchor/Panel_Numbers/Numbers_Ap").Replace("m", "-"));
			user = User(game);
			Assert.Equal(ap - 10, (int)user["ap"]["current"]);
			Assert.Equal(stress + 5, (int)user["musume"][0]["param_1003"]);
			// From 299 the job brings exp to 300 and the building to level 3.
			Assert.Equal(300, (int)cafe["exp"]);
			Assert.Equal(3, (int)cafe["level"]);
			Assert.Contains("LocalNotificationManager.SendLocalNotification( id:1 ", output);
			// result runs from the result dialog up to the next "screen: " header, where levelup
			// starts.
			string result = output.Substring(output.IndexOf("dialogs: DIALOG_ARBEIT_RESULT"));
			string levelup = result.Substring(result.IndexOf("screen: "));
			result = result.Substring(0, result.IndexOf("screen: "));
			// 550 is base pay with the level-2 building's 10% added (500 × 1.1); 1100 is twice
			// that.
			int gained = Item(user, 999) - money;
			Assert.True(gained == 550 || gained == 1100);	// success or great success, +10% of building level 2
			Assert.Equal(gained.ToString("#,0"), Screen.Number(result, "DIALOG_ARBEIT_RESULT/Anchor/Panel_Numbers/Numbers_Money"));
			Assert.Contains("dialogs: DIALOG_ARBEIT_RESULT DIALOG_COMMON\n", levelup);
			Assert.Contains("label DIALOG_COMMON/Anchor/Panel_Window/Label \"喫茶店の建物レベルがアップしました", levelup);
			string show = levelup.Substring(levelup.IndexOf("screen: SCREEN_MAP"));
			// IndexOf from 1 skips the header at position 0, so show holds the one map screen.
			show = show.Substring(0, show.IndexOf("screen: ", 1));
			Assert.Contains(mission + "CompleteMissionText \"建物レベル3のミッション達成！\"", output);
			Assert.Contains("screen: SCREEN_MISSION", Game.LastShow(output));
			JObject player = game.Server.Player("1000001");
			Assert.Equal(2, (int)player["achievement"]["total_status"]["4"]);	// reached by the arbeit, then received
			// The level-3 mission's reward waits in the present box: three of item 5, the AP item
			// J13 uses.
			Assert.Contains(player["presents"], p => (int)p["item_id"] == 5 && (int)p["num"] == 3 && (string)p["message"] == "喫茶店を育てよう");
			Assert.Equal(Item(user, 999).ToString("#,0"), Screen.Number(show, Status + "Panel_Money/Numbers_Money"));
			Assert.Equal((ap - 10).ToString(), Screen.Number(show, Status + "MainStatus/Panel_Numbers/Numbers_Ap_Now"));
		}
	}

	[Fact]
	public void J13_TooLittleApOpensApShortageAndAnItemRestoresIt()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = User(game);
			// 5 AP is below the job's cost of 10, so Accept opens DIALOG_AP_SHORTAGE over the
			// detail dialog.
			user["ap"]["current"] = 5;
			game.Server.Player("1000001")["ap_stamp"] = GameServer.Server.Now();
			string output = game.Play("1000001", Start, Town, Waitress, Accept, "wait 5", "show",
				"tap DIALOG_AP_SHORTAGE/Anchor/ApShortage/Item_Use/Panel_Item/Slot_01/ApShortage_Item(Clone)/Item_5", "wait 5",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 10", "show");
			Assert.Contains("dialogs: DIALOG_ARBEIT_DETAIL DIALOG_AP_SHORTAGE\n", output);
			Assert.Equal(25, (int)user["ap"]["current"]);	// 5 + the small AP item's 20
			Assert.Equal(1, Item(user, 5));
			Assert.Equal("25", Screen.Number(Game.LastShow(output), Status + "MainStatus/Panel_Numbers/Numbers_Ap_Now"));
			// After the item is used only the job detail dialog stays open.
			Assert.Contains("dialogs: DIALOG_ARBEIT_DETAIL\n", Game.LastShow(output));
		}
	}
}
