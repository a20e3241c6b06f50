/*
 * Exercises the character menu for player 1000001: equipping a weapon, viewing an item's details,
 * selling a costume, and merging one costume into another. Each test plays Start once, records
 * item 0's count as money, then plays Start again with the navigation. It then compares the screen
 * dumps and the refetched userdata with that starting money. Costume returns null for a missing
 * unique id, which is how the tests see that a sold or consumed costume is gone.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// Jobs J14, J15: the girl's equipment (wear, details, sale) and enhancing a costume.
public class EquipJobsTest
{
	/// <summary>
	/// This class's own startup script; it ends with the news dialog closed, so the footer can be
	/// tapped.
	/// </summary>
	const string Start = "wait 20\ntap ScreenTop\nwait 60\ntap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 15";
	const string Character = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Character\nwait 10";
	/// <summary>
	/// Prefix of the character top menu; Button_00, 02, 04 and 05 lead to the status, merge base,
	/// equipment list and sale screens.
	/// </summary>
	const string Top = "tap Screen_CharacterTop(Clone)/Camera/Anchor/Panel_Menu/";

	static JToken Costume(JObject user, string unique)
	{
		return user["costume"].FirstOrDefault(c => (string)c["costume_unique"] == unique);
	}

	[Fact]
	public void J14_GirlWearsAWeaponAndACostumeIsSold()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int money = (int)user["item"][0]["num"];
			string output = game.Play("1000001", Start, Character, Top + "Button_00", "wait 10",
				"tap Screen_StatusMusume(Clone)/Camera/Anchor/Panel_Menu/Go_Common/Panel_Equip/Icon_01/Button_IconImage_01", "wait 10",
				"tap Screen_JobEquip(Clone)/Camera/Anchor/Panel_Menu/Item_000", "wait 10", "show",
				"tap DIALOG_CHANGE_EQUIP/Anchor/Panel_Button/Button_Ok", "wait 10", "show",
				Character, Top + "Button_04", "wait 10", "tap Screen_EquipList(Clone)/Camera/Anchor/Panel_Menu/Item_000", "wait 10", "show",
				"tap DIALOG_EQUIP_DETAIL/Anchor/Panel_Button/Button_Ok", "wait 10", Character, Top + "Button_05", "wait 10",
				"tap Screen_EquipSell(Clone)/Camera/Anchor/Panel_Menu/Item_005", "wait 2",
				"tap Screen_EquipSell(Clone)/Camera/Anchor_Bottom/Panel_Bottom/Button_Decide", "wait 10",
				"tap DIALOG_SELL/Anchor/Panel_Button/Button_Yes", "wait 10", "show");
			// The change dialog previews 40 for Param0, and the status dump after OK must show the
			// same 40.
			string change = output.Substring(output.IndexOf("dialogs: DIALOG_CHANGE_EQUIP"));
			Assert.Contains("label DIALOG_CHANGE_EQUIP/Anchor/Panel_Label/Label_Name \"木刀\"", change);
			Assert.Equal("40", Screen.Number(change, "DIALOG_CHANGE_EQUIP/Anchor/Panel_Numbers/new/Numbers_Param0"));
			string status = output.Substring(output.IndexOf("screen: SCREEN_STATUS_MUSUME"));
			Assert.Equal("40", Screen.Number(status, "Screen_StatusMusume(Clone)/Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Param0"));
			Assert.Contains("texture MainStatus/Camera/Anchor/Panel_Place/Texture place_equip\n", status);	// the girl in training's board and picture
			Assert.Contains("texture Screen_StatusMusume(Clone)/Camera/AnchorC/Panel_Image/Texture st_001_01\n", status);
			Assert.Contains("label DIALOG_EQUIP_DETAIL/Anchor/Panel_Label/Label_Name \"ドレス\"", output);
			string show = Game.LastShow(output);
			Assert.Contains("dialogs: DIALOG_SELL_FINISH", show);
			Assert.Equal("100", Screen.Number(show, "DIALOG_SELL_FINISH/Anchor/Panel_Window/Coin_Window/Numbers_Coin"));
			// Refetched before the stored checks instead of using the earlier reference.
			user = (JObject)game.Server.Player("1000001")["userdata"];
			// The new costume fills avatar slot 1 of the first musume and records her id;
			// c100000001_3 must be gone, and money rises by the 100 the finish dialog showed.
			Assert.Equal("c100000001_2", (string)user["musume"][0]["avatar_costume"][1]["costume_unique"]);
			Assert.Equal("m100000001_1", (string)Costume(user, "c100000001_2")["musume_unique"]);
			Assert.Null(Costume(user, "c100000001_3"));
			Assert.Equal(money + 100, (int)user["item"][0]["num"]);
		}
	}

	[Fact]
	public void J15_ACostumeIsEnhancedWithAnother()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			int money = (int)user["item"][0]["num"];
			string output = game.Play("1000001", Start, Character, Top + "Button_02", "wait 10",
				"tap Screen_MergeEquipBase(Clone)/Camera/Anchor/Panel_Menu/Item_003", "wait 10",
				"tap Screen_MergeEquip(Clone)/Camera/Anchor/Panel_Button/Button_Material", "wait 10",
				"tap Screen_MergeEquipMaetrial(Clone)/Camera/Anchor/Panel_Menu/Item_004", "wait 2",
				"tap Screen_MergeEquipMaetrial(Clone)/Camera/Anchor_Bottom/Panel_Bottom/Button_Decide", "wait 10", "show",
				"tap Screen_MergeEquip(Clone)/Camera/Anchor/Panel_Button/Button_Merge", "wait 10",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 30", "show");
			string merge = output.Substring(output.IndexOf("screen: SCREEN_MERGE_EQUIP\n"));
			// The merge screen previews +69 experience, written with a leading "p", and the result
			// dialog then shows 69 as the total.
			Assert.Equal("p69", Screen.Number(merge, "Screen_MergeEquip(Clone)/Camera/Anchor/Panel_Numbers/Numbers_ExpPlus"));
			string show = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_EVENTPLAYER", show);
			Assert.Contains("dialogs: DIALOG_MERGE_EQUIP_RESULT", show);
			Assert.Equal("69", Screen.Number(show, "DIALOG_MERGE_EQUIP_RESULT/Anchor/Panel_Numbers/Numbers_ExpNow"));
			user = (JObject)game.Server.Player("1000001")["userdata"];
			// Base costume _4 reaches level 2 with 69 exp, material _5 is consumed, and the merge
			// costs 500.
			Assert.Equal(2, (int)Costume(user, "c100000001_4")["level"]);
			Assert.Equal(69, (int)Costume(user, "c100000001_4")["exp"]);
			Assert.Null(Costume(user, "c100000001_5"));
			Assert.Equal(money - 500, (int)user["item"][0]["num"]);
		}
	}
}
