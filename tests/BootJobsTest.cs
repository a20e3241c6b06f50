/*
 * Xunit tests that drive the game as a player would, covering the first start, a new player's
 * tutorial, the login bonus, logging out and in, and pause and resume. Each test makes a Game,
 * which starts the server in this process. Each Play call runs a new Player process, writes the
 * commands to its stdin one line each (so a "\n" inside a constant becomes several commands), and
 * returns everything it printed. A `show` prints a dump that begins with "screen: ". Assertions
 * search these dumps, or read the player record the server holds. Play calls on one Game share the
 * server and the prefs file, so what one start saves is there for the next.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J1, J2, J3, J32, J37: the start, a new player, the login bonus, logging out and in, pause and resume.
public class BootJobsTest
{
	/// <summary>
	/// Prefix of the main status panel's node paths; a label or Number path is this followed by the
	/// node's own path.
	/// </summary>
	const string Status = "MainStatus/Camera/Anchor/";

	[Fact]
	public void J1_ExistingPlayerReachesTheTownTwice()
	{
		using (Game game = new Game())
		{
			// Two Play calls are two separate starts against the same server: the first stops on
			// the login bonus, and the second is expected to reach the map.
			string first = Game.LastShow(game.Play("1000001", Start, "show"));
			Assert.Contains("screen: SCREEN_LOGIN_BONUS", first);	// first start of the day
			string show = Game.LastShow(game.Play("1000001", Start, "show"));
			// The name, money and AP expected on screen come from the player record the server
			// stores, read after the two starts.
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			Assert.Contains("screen: SCREEN_MAP", show);
			Assert.Contains("label " + Status + "MainStatus/Panel_Main/Label_Name \"" + user["musume"][0]["name"] + "\"", show);
			// The "#,0" format groups thousands (12000 gives "12,000"), matching Screen.Number,
			// which turns the comma sprite into ','.
			Assert.Equal(((int)user["item"][0]["num"]).ToString("#,0"), Screen.Number(show, Status + "Panel_Money/Numbers_Money"));
			Assert.Equal(user["ap"]["current"].ToString(), Screen.Number(show, Status + "MainStatus/Panel_Numbers/Numbers_Ap_Now"));
			Assert.Contains("button Map/Camera/Anchor/Panel/Map/Button_Building_001 enabled", show);
		}
	}

	// a sign-in that failed (the game server out of reach at the first try) is made again by a tap on the error
	[Fact]
	public void J1_SignInIsTriedAgainAfterAnError()
	{
		using (Game game = new Game())
		using (HttpListener info = new HttpListener())
		{
			// `down` is a free port that nothing listens on, so an rpc URL pointing at it cannot
			// connect; `asked` counts the app-info requests.
			int port = GameServer.Server.FreePort(), down = GameServer.Server.FreePort(), asked = 0;
			info.Prefixes.Add("http://127.0.0.1:" + port + "/");
			info.Start();
			// A background thread so it cannot keep the test process alive; GetContext throws once
			// the listener is disposed at the end of the using block, and that ends the loop.
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext c = info.GetContext();
						// The post-increment makes only the first request (asked 0) get the dead
						// port; every later request gets the running server's port.
						string root = "http://127.0.0.1:" + (asked++ == 0 ? down : game.Server.Port) + "/";
						// The app-info JSON is built by concatenation; the rpc, asset and webview
						// URLs all share the chosen root.
						byte[] text = Encoding.UTF8.GetBytes("{\"url\":\"" + root + "rpc\",\"aurl\":\"" + root + "assets/\",\"webviewurl\":\"" + root + "webview/\",\"appreview\":0}");
						c.Response.OutputStream.Write(text, 0, text.Length);
						c.Response.Close();
					}
				}
				catch (Exception) { }	// the listener closed
			}) { IsBackground = true }.Start();
			// Set before Play, this replaces the server's own app-info address in
			// VHS_APP_INFO_URL.
			game.AppInfoUrl = "http://127.0.0.1:" + port + "/appinfo/";
			// Splitting on "screen: " leaves the text before the first dump at index 0, so [1] is
			// the dump showing the error, and [2] is the dump after the tap and a second Start.
			string[] shows = game.Play("1000001", "wait 20", "show", "tap ScreenTop", Start, "show").Split(new[] { "screen: " }, StringSplitOptions.None);
			Assert.Contains("label ScreenTop/Camera/Anchor/Panel_Error/Label \"通信エラー", shows[1]);
			Assert.StartsWith("SCREEN_LOGIN_BONUS", shows[2]);
		}
	}

	// the opening tutorial after the names, phase by phase (3 ... 27, then 9999), as its guides lead a new player;
	// a new start goes on from the phase the server holds
	const string Guide = "tap DIALOG_ADVENTURE/Anchor/Button_Message\nwait 5\ntap DIALOG_ADVENTURE/Anchor/Button_Message\nwait 5";
	/// <summary>
	/// A part-time job: open building 003, take the first job, accept it, close the result.
	/// </summary>
	const string Arbeit = "tap Map/Camera/Anchor/Panel/Map/Button_Building_003\nwait 20\ntap Screen_Arbeit(Clone)/Camera/Anchor/Panel_Menu/MENU_00\nwait 5\n" +
		"tap DIALOG_ARBEIT_DETAIL/Anchor/Common_Button/Button_Accept\nwait 30\ntap DIALOG_ARBEIT_RESULT/Anchor/Common_Button/Button_Ok\nwait 15";
	/// <summary>
	/// Prefix of a puzzle piece's node; Lesson adds a two-digit piece index.
	/// </summary>
	const string Piece = "tap Screen_PuzzleMain(Clone)/Camera/Anchor/Panel_Puzzle/Piece_";
	/// <summary>
	/// A lesson: choose the first difficulty and the first lesson, accept, tap pieces 00, 07 and 14
	/// twice each, then step through two guides before closing the result.
	/// </summary>
	const string Lesson = "tap Map/Camera/Anchor/Panel/Map/Button_Trainning\nwait 10\ntap Screen_SelectDifficulty_a(Clone)/Camera/Anchor/Panel_Menu/MENU_00\nwait 10\n" +
		"tap Screen_SelectLesson(Clone)/Camera/Anchor/Panel_Menu/MENU_00\nwait 10\ntap Screen_PrepareTraining(Clone)/Camera/Anchor/Common_Button/Button_Accept\nwait 20\n" +
		Piece + "00\n" + Piece + "00\nwait 2\n" + Piece + "07\n" + Piece + "07\nwait 2\n" + Piece + "14\n" + Piece + "14\nwait 20\n" +
		Guide + "\n" + Guide + "\ntap DIALOG_TRAINING_RESULT/Anchor/Common_Button/Button_Ok\nwait 15";	// the reward's and the evaluation's guides
	const string Battle = "tap Map/Camera/Anchor/Panel/Map/Button_Battle\nwait 20\ntap Screen_BattleSelect(Clone)/Camera/Anchor/Panel_Menu/Item_00\nwait 5\n" +
		"tap DIALOG_BATTLE_PREPARE/Anchor/Common_Button/Button_Accept\nwait 60\ntap DIALOG_BATTLE_RESULT/Anchor/Common_Button/Button_Ok\nwait 20";
	/// <summary>
	/// Skips one graduation scene and steps its message; FirstGirl repeats it seven times.
	/// </summary>
	const string Graduation = "tap Screen_Graduation(Clone)/Camera/Anchor/Button_Skip\nwait 5\ntap DIALOG_ADVENTURE/Anchor/Button_Message\nwait 5";
	const string Talk = "tap Map/Camera/Anchor/Panel/Map/Button_Event_1\nwait 10";
	/// <summary>
	/// Prefix of a footer menu button; "Character" or "Map" is added to it.
	/// </summary>
	const string Footer = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_";
	/// <summary>
	/// Concat appends these elements to J2's first Play after the names; one element may hold
	/// several commands. They run phases 3 to 10 and end by naming the new girl Sora.
	/// </summary>
	static readonly string[] FirstGirl = {
		Guide, Arbeit, Guide, Lesson, Guide, Battle,	// 3 part-time job, 4 lesson (5, 6), 7 theme battle
		Guide, "tap DIALOG_ADVENTURE/Anchor/Button_Message\nwait 8", Graduation, Graduation, Graduation, Graduation, Graduation, Graduation, Graduation,	// 8, 9 graduation
		"tap Screen_Graduation(Clone)/Camera/Anchor/Button_Next\nwait 5", "tap DIALOG_ADVENTURE/Anchor/Button_Message\nwait 5",
		"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok\nwait 30", Guide,	// 10 the new girl
		"type Screen_MusumeNameEntry(Clone)/Camera/Anchor/Panel_NameInput/Input_Area Sora", "tap Screen_MusumeNameEntry(Clone)/Camera/Anchor/Panel_NameInput/Button_Accept",
		"wait 5\ntap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok\nwait 30" };
	/// <summary>
	/// The script ends with `show`, so LastShow of the combined output is the town after the
	/// tutorial.
	/// </summary>
	static readonly string[] SecondGirl = {	// after a new start
		Guide, Arbeit, Guide, Arbeit, Guide, Lesson, Guide, Arbeit, Guide, Lesson, Guide, Talk, Guide,	// 11, 12 jobs, 13 lesson (14, 15), 16 job, 17 special lesson (18, 19), 20 talk
		"tap Screen_GachaList(Clone)/Camera/Anchor/Panel_Menu/Menu_9999\nwait 5", "tap DIALOG_GACHA_CHECK/Anchor/Button_Common/Button_One\nwait 10",	// 21 gacha
		"tap Screen_EventPlayer(Clone)/Camera81/Anchor/Button_Skip\nwait 15", "tap DIALOG_GACHA_RESULT/Anchor/Panel_Menu/Button/Button_OK/Button_Ok\nwait 10",
		"tap DIALOG_GACHA_CHECK/Anchor_Bottom/Button_Common/Button_Back\nwait 5", Footer + "Character\nwait 10", Guide,	// 22 equipment
		"tap Screen_CharacterTop(Clone)/Camera/Anchor/Panel_Menu/Button_00\nwait 10",
		"tap Screen_StatusMusume(Clone)/Camera/Anchor/Panel_Menu/Go_Common/Panel_Equip/Icon_01/Button_IconImage_01\nwait 10",
		"tap Screen_JobEquip(Clone)/Camera/Anchor/Panel_Menu/Item_000\nwait 10", "tap DIALOG_CHANGE_EQUIP/Anchor/Panel_Button/Button_Ok\nwait 10",
		Footer + "Map\nwait 10", Guide, Battle, Guide, Talk, Guide, "wait 10", Guide,	// 23 theme battle, 24 talk, 25, 26 festival
		"tap Screen_BattleOfficialTop(Clone)/Camera/Anchor/Panel_Button/Button_Battle\nwait 10",
		"tap Screen_BattleOfficialFormation(Clone)/Camera/Anchor/Panel_Button/Button_Next\nwait 10",
		"tap Screen_BattleOfficialSelectContender(Clone)/Camera/Anchor/Panel_Menu/Item_00\nwait 10",
		"tap Screen_BattleOfficialConfirm(Clone)/Camera/Anchor/Panel_Button/Button_BattleStart\nwait 60",
		"tap DIALOG_BATTLE_OFFICIAL_SCORE_RESULT/Anchor/Common_Button/Button_Ok\nwait 30", "tap DIALOG_BATTLE_OFFICIAL_RESULT/Anchor/Common_Button/Button_Ok\nwait 20",
		"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok\nwait 10", Guide, "wait 5", "show" };	// 27, then 9999

	[Fact]
	public void J2_NewPlayerNamesHerselfAndHerGirlThroughTheTutorial()
	{
		const string musume = "Screen_MusumeNameEntry(Clone)/Camera/Anchor/Panel_NameInput/";
		const string name = "Screen_NameEntry(Clone)/Camera/Anchor/Panel_NameInput/";
		const string ok = "tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok";
		using (Game game = new Game())
		{
			// "type" with only the path and no text enters an empty name, and the `show` after it
			// records the result; "Taro" is typed next.
			string output = game.Play("2000001", new[] { Start, "show",
				"tap Screen_SelectChara(Clone)/Camera/Anchor/Button_Common/Button_Decide", "wait 20",
				"type " + musume + "Input_Area Hana", "tap " + musume + "Button_Accept", "wait 5", ok, "wait 60",
				"tap Screen_NameEntry(Clone)/Camera/Anchor/Panel_Opening/Button_Opening", "wait 20",
				"tap DIALOG_ADVENTURE/Anchor/Button_Message", "wait 5",
				"type " + name + "Input_Area", "tap " + name + "Button_Accept", "wait 3", "show",
				"type " + name + "Input_Area Taro", "tap " + name + "Button_Accept", "wait 3", ok, "wait 20", "show" }.Concat(FirstGirl).ToArray());
			// The second session's output is appended, so the checks below search both sessions.
			output += game.Play("2000001", new[] { Start }.Concat(SecondGirl).ToArray());
			Assert.Contains("screen: SCREEN_CHARA_SELECT", output);
			// Starts at the first name-entry dump, which is taken after the empty name; if no such
			// dump exists, IndexOf gives -1 and Substring throws, which fails the test.
			string refused = output.Substring(output.IndexOf("screen: SCREEN_NAME_ENTRY"));
			Assert.Contains("dialogs: \n", refused);	// an empty name opens no confirmation
			string town = output.Substring(output.IndexOf("screen: SCREEN_MAP"));
			Assert.Contains("dialogs: DIALOG_ADVENTURE", town);	// the tutorial goes on in town
			Assert.Contains("button MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop disabled", town);
			// The trailing "\n" makes the match exact, so a screen whose name only begins with one
			// of these does not count.
			foreach (string screen in new[] { "GRADUATION", "MUSUME_NAME_ENTRY", "GACHA_RESULT", "JOBEQUIP", "BATTLE_OFFICIAL_RESULT" })
				Assert.Contains("SetScreen = SCREEN_" + screen + "\n", output);
			// Checks phases 3 to 27, 25 in all; the trailing " guide:" stops phase 2 from matching
			// " phase:27".
			for (int phase = 3; phase <= 27; phase++)
				Assert.Contains(" phase:" + phase + " guide:", output);	// each phase's guide on its screen
			string show = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_MAP\ndialogs: \n", show);
			Assert.Contains("button MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop enabled", show);
			JObject user = (JObject)game.Server.Player("2000001")["userdata"];
			Assert.Equal("Taro", (string)user["name"]);
			Assert.Equal("Hana", (string)user["job_musume"][0]["name"]);	// the tutorial's graduate
			Assert.Equal("Sora", (string)user["musume"][0]["name"]);
			// The server's tutorial step must equal the constant for the festival's end.
			Assert.Equal(CONSTPARAM.DEF_TUTORIAL.END_STEP_FES, (int)user["tutorial_step"]);
			Assert.Equal(2, (int)user["rank"]);	// one of the festival's since the tutorial's graduation

			// A third start on the same server, with the tutorial finished.
			show = Game.LastShow(game.Play("2000001", Start, "show"));	// a second start: straight to the town
			Assert.Contains("screen: SCREEN_MAP", show);
			Assert.Contains("button MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Shop enabled", show);
		}
	}

	[Fact]
	public void J3_FirstStartOfTheDayShowsAndGrantsTheLoginBonus()
	{
		const string item = "tap Screen_LoginBonus(Clone)/Camera/Anchor/Panel_Button_Menu/Item_00";
		// The current UTC month, so the server's day is a valid date such as the 14th of this
		// month.
		string month = DateTime.UtcNow.ToString("yyyy-MM-");
		using (Game game = new Game(month + "14"))	// a 14th as the server's day: the seeded last login is the day before
		{
			// The first tap on the bonus item brings up the second line, and the second tap
			// leaves; there is a `show` before and after each tap.
			string output = game.Play("1000001", Start, "show", item, "wait 3", "show", item, "wait 20", "show");
			string bonus = output.Substring(output.IndexOf("screen: SCREEN_LOGIN_BONUS"));
			Assert.Contains("Panel_Fukidashi/Label \"ログイン1日目！\"", bonus);
			Assert.Contains("Panel_Fukidashi/Label \"今日はお金をどうぞ\"", bonus);	// the second line after a tap
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			Assert.Equal(1, (int)user["loginbonus_count"]);
			// Money after the bonus, checked again on screen below in its grouped form "13,000".
			Assert.Equal(13000, (int)user["item"][0]["num"]);
			Assert.Equal("13,000", Screen.Number(Game.LastShow(output), Status + "Panel_Money/Numbers_Money"));
			game.Server.SetToday(month + "15");	// the next day, as `today yyyy-MM-15` typed to the server sets it
			Assert.Contains("Panel_Fukidashi/Label \"ログイン2日目！\"", game.Play("1000001", Start, "show"));
			Assert.Equal(2, (int)user["loginbonus_count"]);
		}
	}

	[Fact]
	public void J32_LogOutAndInAgain()
	{
		using (Game game = new Game())
		{
			// An earlier start, so the start under test opens in town rather than on the login
			// bonus.
			game.Play("1000001", Start);
			string output = game.Play("1000001", Start,
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 15",	// the news of the day
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10",
				"tap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_15", "wait 10", "show",
				"tap Screen_Relogin(Clone)/Camera/Anchor/Button_Relogin", "wait 60", "show");
			Assert.Contains("screen: SCREEN_RELOGIN", output);
			// The search begins at the re-login screen; 0 <= pass1 ensures both sign-in steps were
			// found, and that they came in order before the button log line.
			string relogin = output.Substring(output.IndexOf("SetScreen = SCREEN_RELOGIN"));	// signed in again: a new oauth2pass1/2 before the button
			int pass1 = relogin.IndexOf("VGMobageConnection.LOGINSEQUENCE_2()"), pass2 = relogin.IndexOf("VGMobageConnection.LOGINSEQUENCE_3()");
			Assert.True(0 <= pass1 && pass1 < pass2 && pass2 < relogin.IndexOf("BUTTON:Button_Relogin"));
			// Only the text after the button press is searched for the download screen's login.
			Assert.Contains("vhs_ScreenDownloading.Login()", relogin.Substring(relogin.IndexOf("BUTTON:Button_Relogin")));
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
		}
	}

	[Fact]
	public void J37_PauseMutesAndResumeClearsNotificationsAndUnmutes()
	{
		using (Game game = new Game())
		{
			// As in J32, an earlier start clears the day's first start.
			game.Play("1000001", Start);
			string output = game.Play("1000001", Start, "pause", "wait 1", "show", "resume", "wait 5", "show");
			// The first dump here is the one taken while paused, because Start has no `show`.
			string paused = output.Substring(output.IndexOf("screen: "));
			Assert.Contains("sound SoundController VHS_BGM01_MST_LP volume 0\n", paused);
			string resumed = Game.LastShow(output);
			Assert.Contains("sound SoundController VHS_BGM01_MST_LP volume 0.5\n", resumed);
			// Searched only after "onResume", so a clear logged earlier does not count; if
			// "onResume" is missing, Substring throws.
			Assert.Contains("LocalNotificationManager.ClearLocalNotification", output.Substring(output.IndexOf("onResume")));
		}
	}
}
