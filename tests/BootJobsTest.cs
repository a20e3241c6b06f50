using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J1, J2, J3, J32, J37: the start, a new player, the login bonus, logging out and in, pause and resume.
public class BootJobsTest
{
	const string Status = "MainStatus/Camera/Anchor/";

	[Fact]
	public void J1_ExistingPlayerReachesTheTownTwice()
	{
		using (Game game = new Game())
		{
			string first = Game.LastShow(game.Play("1000001", Start, "show"));
			Assert.Contains("screen: SCREEN_LOGIN_BONUS", first);	// first start of the day
			string show = Game.LastShow(game.Play("1000001", Start, "show"));
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			Assert.Contains("screen: SCREEN_MAP", show);
			Assert.Contains("label " + Status + "MainStatus/Panel_Main/Label_Name \"" + user["musume"][0]["name"] + "\"", show);
			Assert.Equal(((int)user["item"][0]["num"]).ToString("#,0"), Screen.Number(show, Status + "Panel_Money/Numbers_Money"));
			Assert.Equal(user["ap"]["current"].ToString(), Screen.Number(show, Status + "MainStatus/Panel_Numbers/Numbers_Ap_Now"));
			Assert.Contains("button Map/Camera/Anchor/Panel/Map/Button_Building_001 enabled", show);
		}
	}

	[Fact]
	public void J2_NewPlayerNamesHerselfAndHerGirlThroughTheTutorial()
	{
		const string musume = "Screen_MusumeNameEntry(Clone)/Camera/Anchor/Panel_NameInput/";
		const string name = "Screen_NameEntry(Clone)/Camera/Anchor/Panel_NameInput/";
		const string ok = "tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok";
		using (Game game = new Game())
		{
			string output = game.Play("2000001", Start, "show",
				"tap Screen_SelectChara(Clone)/Camera/Anchor/Button_Common/Button_Decide", "wait 20",
				"type " + musume + "Input_Area Hana", "tap " + musume + "Button_Accept", "wait 5", ok, "wait 60",
				"tap Screen_NameEntry(Clone)/Camera/Anchor/Panel_Opening/Button_Opening", "wait 20",
				"tap DIALOG_ADVENTURE/Anchor/Button_Message", "wait 5",
				"type " + name + "Input_Area", "tap " + name + "Button_Accept", "wait 3", "show",
				"type " + name + "Input_Area Taro", "tap " + name + "Button_Accept", "wait 3", ok, "wait 20", "show");
			Assert.Contains("screen: SCREEN_CHARA_SELECT", output);
			string refused = output.Substring(output.IndexOf("screen: SCREEN_NAME_ENTRY"));
			Assert.Contains("dialogs: \n", refused);	// an empty name opens no confirmation
			string show = Game.LastShow(output);
			Assert.Contains("screen: SCREEN_MAP", show);
			Assert.Contains("dialogs: DIALOG_ADVENTURE", show);	// the tutorial goes on in town
			JObject user = (JObject)game.Server.Player("2000001")["userdata"];
			Assert.Equal("Taro", (string)user["name"]);
			Assert.Equal("Hana", (string)user["musume"][0]["name"]);
			Assert.Equal(3, (int)user["tutorial_step"]);
		}
	}

	[Fact]
	public void J3_FirstStartOfTheDayShowsAndGrantsTheLoginBonus()
	{
		const string item = "tap Screen_LoginBonus(Clone)/Camera/Anchor/Panel_Button_Menu/Item_00";
		using (Game game = new Game())
		{
			string output = game.Play("1000001", Start, "show", item, "wait 3", "show", item, "wait 20", "show");
			string bonus = output.Substring(output.IndexOf("screen: SCREEN_LOGIN_BONUS"));
			Assert.Contains("Panel_Fukidashi/Label \"ログイン1日目！\"", bonus);
			Assert.Contains("Panel_Fukidashi/Label \"今日はお金をどうぞ\"", bonus);	// the second line after a tap
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			Assert.Equal(1, (int)user["loginbonus_count"]);
			Assert.Equal(13000, (int)user["item"][0]["num"]);
			Assert.Equal("13,000", Screen.Number(Game.LastShow(output), Status + "Panel_Money/Numbers_Money"));
		}
	}

	[Fact]
	public void J32_LogOutAndInAgain()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			string output = game.Play("1000001", Start,
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 15",	// the news of the day
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_SubMenu", "wait 10",
				"tap Screen_SubMenu(Clone)/Camera/Anchor/Panel_Menu/Item_15", "wait 10", "show",
				"tap Screen_Relogin(Clone)/Camera/Anchor/Button_Relogin", "wait 60", "show");
			Assert.Contains("screen: SCREEN_RELOGIN", output);
			string relogin = output.Substring(output.IndexOf("SetScreen = SCREEN_RELOGIN"));	// signed in again: a new oauth2pass1/2 before the button
			int pass1 = relogin.IndexOf("VGMobageConnection.LOGINSEQUENCE_2()"), pass2 = relogin.IndexOf("VGMobageConnection.LOGINSEQUENCE_3()");
			Assert.True(0 <= pass1 && pass1 < pass2 && pass2 < relogin.IndexOf("BUTTON:Button_Relogin"));
			Assert.Contains("vhs_ScreenDownloading.Login()", relogin.Substring(relogin.IndexOf("BUTTON:Button_Relogin")));
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
		}
	}

	[Fact]
	public void J37_PauseMutesAndResumeClearsNotificationsAndUnmutes()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			string output = game.Play("1000001", Start, "pause", "wait 1", "show", "resume", "wait 5", "show");
			string paused = output.Substring(output.IndexOf("screen: "));
			Assert.Contains("sound SoundController VHS_BGM01_MST_LP volume 0\n", paused);
			string resumed = Game.LastShow(output);
			Assert.Contains("sound SoundController VHS_BGM01_MST_LP volume 0.5\n", resumed);
			Assert.Contains("LocalNotificationManager.ClearLocalNotification", output.Substring(output.IndexOf("onResume")));
		}
	}
}
