/*
 * Walks the sub-menu's entries (collection, items and skill sale, profile, options, help, news)
 * against the server's tables and saved player. Menu chains Start, closing the news and opening
 * the sub-menu, and Item plus a two-digit number picks an entry. Expected counts and texts are
 * computed from Server.Table and the userdata rather than fixed numbers. Most tests split the
 * output on "screen: " so shows[i] is the i-th show in command order. The last test restarts the
 * server in maintenance on the same port and state file.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J26-J31: collection, items and skill sale, profile, options and sound, help, news and maintenance.
public class MenuJobsTest
{
	const string News = "DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back";
	// each start shows the news first, then the new day; then the sub-menu
	const string Menu = Start + "\ntap " + News + "\nwait 15\ntap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu\nwait 10";
	const string Item = "tap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_";

	[Fact]
	public void J26_CollectionCountsOwnedAndUnownedEquipAndJobs()
	{
		const string equip = "Screen_CollectionEquip(Clone)/Camera/Anchor/", job = "Screen_CollectionJob(Clone)/Camera/Anchor/";
		const string menu = "tap Screen_CollectionMenu(Clone)/Camera/Anchor/Panel_Menu/Button_0";
		using (Game game = new Game())
		{
			// Expectations are read before any run: owned costume ids, weapons (equiptype 2) and
			// accessories (equiptype 3) with a nonzero sortid, owned job ids, and jobs with a
			// nonzero jobnumber.
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			var costumes = user["costume"].Select(c => (int)c["item_id"]).ToList();
			var weapons = game.Server.Table("equip").Where(e => (int)e["equiptype"] == 2 && (int)e["sortid"] != 0).Select(e => (int)e["ID"]).ToList();
			var jobs = user["job_musume"].Select(j => (int)j["job_id"]).ToList();
			var all = game.Server.Table("job").Where(j => (int)j["jobnumber"] != 0).Select(j => (int)j["ID"]).ToList();
			// owned is the first listed job the player has, unowned the first it lacks; First
			// throws if either is missing.
			int owned = all.First(jobs.Contains), unowned = all.First(id => !jobs.Contains(id));
			var accessories = game.Server.Table("equip").Where(e => (int)e["equiptype"] == 3 && (int)e["sortid"] != 0).Select(e => (int)e["ID"]).ToList();
			game.Play("1000001", Start);
			const string sell = "Screen_EquipSell(Clone)/Camera/";	// first the only リボン is sold: the collection keeps it
			// Sells equip-sell Item_005, then opens the collection's equipment (menu 0), sorting
			// twice for the weapon and accessory shows, then jobs (menu 1), an unowned job and an
			// owned one.
			string output = game.Play("1000001", Start, "tap " + News, "wait 15", "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Character", "wait 10",
				"tap Screen_CharacterTop(Clone)/Camera/Anchor/Panel_Menu/Button_05", "wait 10", "tap " + sell + "Anchor/Panel_Menu/Item_005", "wait 2",
				"tap " + sell + "Anchor_Bottom/Panel_Bottom/Button_Decide", "wait 10", "tap DIALOG_SELL/Anchor/Panel_Button/Button_Yes", "wait 10",
				"tap DIALOG_SELL_FINISH/Anchor/Panel_Button/Button_Sell_Finish", "wait 5",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10", Item + "11", "wait 5", menu + "0", "wait 10",
				"tap MainStatus/Camera/Anchor/Panel_Sort/Button_Sort", "wait 10", "show",	// weapons
				"tap MainStatus/Camera/Anchor/Panel_Sort/Button_Sort", "wait 10", "show",	// accessories
				"tap MainStatus/Camera/Anchor/Panel_Place/Button_Back", "wait 5", menu + "1", "wait 10", "show",
				"tap " + job + "Panel_Menu/MENU_" + unowned.ToString("D8") + "0", "wait 5", "show",
				"tap " + job + "Panel_Menu/MENU_" + owned.ToString("D8") + "0", "wait 10", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.StartsWith("SCREEN_COLLECTION_EQUIP", shows[0]);
			// costumes was read before the sale, so the expected count still includes the sold
			// item, which the collection keeps.
			Assert.Equal(weapons.Count(costumes.Contains).ToString(), Screen.Number(shows[0], equip + "Panel_Numbers/Numbers_Now"));
			Assert.Equal(weapons.Count.ToString(), Screen.Number(shows[0], equip + "Panel_Numbers/Numbers_Max"));
			// At least one weapon is unowned, so Now and Max differ and the count of owned ones is
			// tested.
			Assert.Contains(weapons, id => !costumes.Contains(id));
			// The last weapon's button, with the name built as MENU_0 plus count-1: 12 weapons
			// give MENU_011.
			Assert.Contains("button " + equip + "Panel_Menu/MENU_0" + (weapons.Count - 1) + " enabled", shows[0]);
			// The live userdata no longer has item 3003 after the sale.
			Assert.Null(user["costume"].FirstOrDefault(c => (int)c["item_id"] == 3003));
			Assert.Equal(accessories.Count(costumes.Contains).ToString(), Screen.Number(shows[1], equip + "Panel_Numbers/Numbers_Now"));
			// Drops the first show so the job collection is shows[1], the unowned tap shows[2] and
			// the status shows[3].
			shows = shows.Skip(1).ToArray();
			Assert.StartsWith("SCREEN_COLLECTION_JOB", shows[1]);
			Assert.Equal(all.Count(jobs.Contains).ToString(), Screen.Number(shows[1], job + "Panel_Numbers/Numbers_Now"));
			Assert.Equal(all.Count.ToString(), Screen.Number(shows[1], job + "Panel_Numbers/Numbers_Max"));
			Assert.StartsWith("SCREEN_COLLECTION_JOB", shows[2]);	// an unowned job opens nothing
			Assert.StartsWith("SCREEN_STATUS_COLLECTION_MUSUME", shows[3]);
			// The first battleability row for the owned job supplies the ability tab's text.
			JToken ability = game.Server.Table("battleability").First(a => (int)a["jobid"] == owned);	// the job's ability tab
			Assert.Contains("Go_Ability/Panel_Label/Label_Ability \"" + ability["text"] + "\"", shows[3]);
		}
	}

	[Fact]
	public void J27_ItemsListedAndSoldSkillsGone()
	{
		const string sell = "Screen_PuzzleItemSell(Clone)/Camera/";
		using (Game game = new Game())
		{
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			game.Play("1000001", Start);
			// skills totals num over all puzzle entries; money is the first item entry's num.
			int skills = user["puzzle"].Sum(p => (int)p["num"]), money = (int)user["item"][0]["num"];
			// Item list, then skill sale Item_00 sold and confirmed, the skill list, and back.
			string output = game.Play("1000001", Menu, Item + "01", "wait 10", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10", Item + "10", "wait 10",
				"tap " + sell + "Anchor/Panel_Menu/Item_00", "wait 2", "tap " + sell + "Anchor_Bottom/Panel_Bottom/Button_Decide", "wait 5",
				"tap DIALOG_SELL/Anchor/Panel_Button/Button_Yes", "wait 10", "show", "tap DIALOG_SELL_FINISH/Anchor/Panel_Button/Button_Sell_Finish", "wait 5",
				"tap " + sell + "Anchor/Panel_Bottom/Button_PuzzleItemList", "wait 10", "show", "tap MainStatus/Camera/Anchor/Panel_Place/Button_Back", "wait 10", "show");
			string items = output.Substring(output.IndexOf("screen: SCREEN_ITEMLIST"));
			Assert.Matches("label Screen_ItemList\\(Clone\\)/Camera/Anchor/Panel_Menu/Item_\\d+/Label_Name \"お守り\"", items);
			Assert.Matches("label Screen_ItemList\\(Clone\\)/Camera/Anchor/Panel_Menu/Item_\\d+/Label_Name \"招き猫\"", items);
			Assert.DoesNotContain("Label_Name \"APドリンク\"", items);	// only items of type 1 and 2
			string sold = output.Substring(output.IndexOf("dialogs: DIALOG_SELL_FINISH"));
			// One button per skill: with 5 skills, Item_03 remains and Item_04 is gone after
			// selling one.
			Assert.Contains("button " + sell + "Anchor/Panel_Menu/Item_" + (skills - 2).ToString("D2"), sold);
			Assert.DoesNotContain("button " + sell + "Anchor/Panel_Menu/Item_" + (skills - 1).ToString("D2"), sold);
			string list = sold.Substring(sold.IndexOf("screen: SCREEN_PUZZLEITEMLIST"));	// the skill list: the ones left, then Back
			// Cut at Back so later screens cannot match.
			list = list.Substring(0, list.IndexOf("BUTTON:Button_Back"));
			Assert.Contains("button Screen_PuzzleItemList(Clone)/Camera/Anchor/Panel_Menu/Item_" + (skills - 2).ToString("D2"), list);
			Assert.DoesNotContain("Screen_PuzzleItemList(Clone)/Camera/Anchor/Panel_Menu/Item_" + (skills - 1).ToString("D2"), list);
			// Back from the skill list lands on the difficulty screen.
			Assert.Contains("screen: SCREEN_SELECTDIFFICULTY", Game.LastShow(output));
			Assert.Equal(skills - 1, user["puzzle"].Sum(p => (int)p["num"]));
			Assert.Equal(money + 100, (int)user["item"][0]["num"]);	// a skill of rarity 1 sells for 100
		}
	}

	[Fact]
	public void J28_ProfileTabsShowGradeAndRanks()
	{
		const string tab = "Screen_Profile(Clone)/Camera/Anchor/Panel_Menu/Panel_Tab/", panel = "label " + tab + "Tabs/Panel_Profile_";
		using (Game game = new Game())
		{
			// grade is the server's grade object for the player, source of the expected texts.
			JObject player = game.Server.Player("1000001"), grade = (JObject)player["grade"];
			game.Play("1000001", Start);
			// Profile (Item_04), then tabs 2 and 3, each with a show.
			string output = game.Play("1000001", Menu, Item + "04", "wait 10", "show", "tap " + tab + "Tab_02", "wait 2", "show",
				"tap " + tab + "Tab_03", "wait 2", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.Contains(panel + "1/HighScore/Label \"" + grade["max_score"] + "\"", shows[0]);
			Assert.Contains(panel + "1/PlayerName/Label \"" + player["userdata"]["name"] + "\"", shows[0]);
			Assert.Contains(panel + "1/TrainingNumber/Label \"" + player["userdata"]["rank"] + "人\"", shows[0]);
			// Each tab shows only its own panel.
			Assert.DoesNotContain("Panel_Profile_3", shows[0]);
			Assert.Contains(panel + "2/Victories/Label \"" + grade["growth_total_win"] + "勝\"", shows[1]);
			Assert.DoesNotContain("Panel_Profile_1", shows[1]);
			Assert.Contains(panel + "3/Defeat/Label \"" + grade["event_total_lose"] + "敗\"", shows[2]);
			// The theme name, two spaces, then the rank and 位.
			Assert.Contains(panel + "3/HighestRanking/Label \"" + grade["max_rank"]["theme_name"] + "  " + grade["max_rank"]["rank"] + "位\"", shows[2]);
		}
	}

	[Fact]
	public void J29_OptionsAreSavedSentAndFollowedBySound()
	{
		const string option = "DIALOG_OPTION/Anchor/Button_Common/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Options (Item_09): BGM and voice off, then the push settings dialog with AP push
			// off, then OK.
			string output = game.Play("1000001", Menu, Item + "09", "wait 5", "show",
				"tap " + option + "Bgm/Button_Bgm_Off", "tap " + option + "Voice/Button_Voice_Off", "wait 2",
				"tap " + option + "Setting_Push", "wait 5",
				"tap DIALOG_OPTION_PUSH/Anchor/Button_Common/Ap/Button_Ap_Off", "tap DIALOG_OPTION_PUSH/Anchor/Button_Common/Button_OK", "wait 5",
				"tap " + option + "Button_OK", "wait 5", "show");
			string opened = output.Substring(output.IndexOf("screen: "));
			Assert.Contains("dialogs: DIALOG_OPTION\n", opened);
			// The first show, before any change, still plays the BGM at 0.5.
			Assert.Contains("sound SoundController VHS_BGM01_MST_LP volume 0.5", opened);
			string closed = Game.LastShow(output);
			Assert.Contains("dialogs: \n", closed);
			Assert.DoesNotContain("VHS_BGM01", closed);	// BGM off stops the music
			JObject player = game.Server.Player("1000001");
			// The three sound settings the server holds after the dialog closed.
			Assert.Equal(new[] { 0, 1, 0 }, player["options_sound"].Select(v => (int)v));
			Assert.Equal(0, (int)player["userdata"]["options_push_ap"]);
			// The return push, left untouched, stays 1.
			Assert.Equal(1, (int)player["userdata"]["options_push_return"]);
			string next = Game.LastShow(game.Play("1000001", Start, "show"));	// saved: the next start stays silent
			Assert.Contains("screen: SCREEN_MAP", next);
			Assert.DoesNotContain("VHS_BGM01", next);
		}
	}

	[Fact]
	public void J30_HelpTextsFromMasterDataAndContactDocument()
	{
		const string parent = "Screen_Help_Menu_Parent(Clone)/Camera/Anchor/Panel_Menu/", child = "Screen_Help_Menu_Child(Clone)/Camera/Anchor/Panel_Menu/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Help (Item_08), the first section, its second title, and an OK tapped with no wait,
			// which the opening dialog refuses; back twice, then Item_12's contact document.
			string output = game.Play("1000001", Menu, Item + "08", "wait 10", "show", "tap " + parent + "Item_00", "wait 10",
				"tap " + child + "Item_01", "tap DIALOG_HELP/Anchor/Panel_Button/Button_Ok", "wait 5", "show", "tap DIALOG_HELP/Anchor/Panel_Button/Button_Ok", "wait 5",
				"tap MainStatus/Camera/Anchor/Panel_Place/Button_Back", "wait 5", "tap MainStatus/Camera/Anchor/Panel_Place/Button_Back", "wait 5",
				Item + "12", "wait 5", "show");
			// The parent menu's show, with the section names read from master data.
			string sections = output.Substring(output.IndexOf("screen: SCREEN_HELP_MENU_PARENT"));
			Assert.Contains("label " + parent + "Item_00/Label \"あそびかた\"", sections);
			Assert.Contains("label " + parent + "Item_02/Label \"アカウント\"", sections);
			string help = output.Substring(output.IndexOf("screen: SCREEN_HELP_MENU_CHILD"));
			Assert.Contains("dialog mask up: DIALOG_HELP/Anchor/Panel_Button/Button_Ok", output);	// a tap while it opens is refused
			Assert.Contains("dialogs: DIALOG_HELP", help);
			Assert.Contains("label " + child + "Item_00/Label \"授業について\"", help);
			// Only the part before PlaySE, so the child titles checked are those first shown.
			Assert.DoesNotContain(child + "Item_02", help.Substring(0, help.IndexOf("\nPlaySE")));	// only the first section's titles
			Assert.Contains("label DIALOG_HELP/Anchor/Panel_Window/Label_Title \"アルバイトについて\"", help);
			Assert.Contains("label DIALOG_HELP/Anchor/Panel_Window/Label \"アルバイトでお金を稼ぎます。\"", help);
			string contact = Game.LastShow(output);	// the contact document opened and closed: music back, no dialog
			Assert.Contains("screen: SCREEN_SUBMENU\ndialogs: \n", contact);
			Assert.Contains("sound SoundController VHS_BGM01_MST_LP volume 0.5", contact);
		}
	}

	[Fact]
	public void J31_NewsOpensAtItsUrlAndClosesAndMaintenanceLeadsToRelogin()
	{
		const string web = "webview WebViewObject http://127.0.0.1:";
		const string page = "/webview/vhs_DiallogWebViewMaintanance_Parent.html visible";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// The start's news, closed, then the map's information button reopens it, closed
			// again.
			string output = game.Play("1000001", Start, "show", "tap " + News, "wait 15", "show",
				"tap Screen_Map(Clone)/Camera/Anchor/Panel_Button/Button_Information", "wait 5", "show", "tap " + News, "wait 5", "show");
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.Contains("dialogs: DIALOG_WEB_VIEW_MAINETENANCE_INFO", shows[0]);
			Assert.Contains(web + game.Server.Port + page, shows[0]);
			Assert.DoesNotContain("\nwebview ", shows[1]);
			Assert.Contains(web + game.Server.Port + page, shows[2]);
			Assert.StartsWith("SCREEN_MAP\ndialogs: \n", shows[3]);
			Assert.DoesNotContain("\nwebview ", shows[3]);

			// the server restarted in maintenance, as VHS_MAINTENANCE=<message> does it (GameServer.exe sets Maintenance before Start)
			game.Server.Stop();
			game.Server.Maintenance = "ただいまメンテナンス中です";
			game.Server.Start(game.Server.Port, System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "state.json"));
			// The maintenance dialog's OK leads to the relogin screen.
			output = game.Play("1000001", Start, "show", "tap DIALOG_MAINTENANCE/Anchor/Panel_Button/Button_Ok", "wait 10", "show");
			string maintenance = output.Substring(output.IndexOf("screen: "));
			Assert.Contains("dialogs: DIALOG_MAINTENANCE", maintenance);
			Assert.Contains("label DIALOG_MAINTENANCE/Anchor/Panel_Window/Label \"ただいまメンテナンス中です\"", maintenance);
			string relogin = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_RELOGIN", relogin);
			Assert.Contains("dialogs: \n", relogin);
		}
	}
}
