using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Jobs J19 (job diagnosis and the job tree), J20 (graduation and a new girl), J21 (a talk event with a choice).
public class StoryJobsTest
{
	// the first map of a start shows the news (closed by its back button) and then the new-day popup (closes itself)
	const string Town = "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 15";
	const string Message = "tap DIALOG_ADVENTURE/Anchor/Button_Message";
	const string Event = "tap Map/Camera/Anchor/Panel/Map/Button_Event_";

	static JObject User(Game game) { return (JObject)game.Server.Player("1000001")["userdata"]; }
	/// <summary>
	/// Reads the first entry with the id. An item not held gives 0, so counts of new items compare
	/// from 0.
	/// </summary>
	static int Item(JObject user, int id) { return user["item"].Where(i => (int)i["item_id"] == id).Select(i => (int)i["num"]).FirstOrDefault(); }

	[Fact]
	public void J21_TalkEventPlaysItsChoiceAndAppliesTheResult()
	{
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			JObject user = User(game);
			int wit = (int)user["musume"][0]["param_3"], items = Item(user, 10);
			// The wait 1 and show catch the new-day popup before it closes itself; the wait 15
			// after lets it close.
			string output = game.Play("1000001", Start, "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 1", "show", "wait 15",
				Event + "0", "wait 10", Message, "wait 3", "show",
				"tap DIALOG_ADVENTURE_SELECT/Anchor/Common_Button/Button_1", "wait 5", "show", Message, "wait 10", "show");
			Assert.Contains("dialogs: DIALOG_EVENT_DAILY\n", output);	// the new day
			// Taken from the choice dialog onward, so the two button labels and the message that
			// follows choosing Button_1 are all searched.
			string select = output.Substring(output.IndexOf("dialogs: DIALOG_ADVENTURE DIALOG_ADVENTURE_SELECT"));
			Assert.Contains("DIALOG_ADVENTURE_SELECT/Anchor/Common_Button/Button_0/Label \"公園で走る\"", select);
			Assert.Contains("DIALOG_ADVENTURE_SELECT/Anchor/Common_Button/Button_1/Label \"図書館で勉強\"", select);
			Assert.Contains("DIALOG_ADVENTURE/Anchor/Panel_Label/Label_Message \"たくさん覚えたよ！\"", select);
			string show = Game.LastShow(output);
			Assert.Contains("dialogs: \n", show);
			Assert.DoesNotContain("Button_Event_0", show);	// the event is over
			Assert.Contains("button Map/Camera/Anchor/Panel/Map/Button_Event_2 enabled", show);
			Assert.Contains("sprite Map/Camera/Anchor/Panel/Map/Button_Battle/Icon/Numbers/Number(Clone) num_24090_4", show);	// the battle of day 4 announced
			Assert.Equal(wit + 5, (int)user["musume"][0]["param_3"]);	// the library branch only
			Assert.Equal(items + 1, Item(user, 10));
			// No 5001 entry remains once its event has been played.
			Assert.DoesNotContain(user["talkevent"], t => (string)t["talk_id"] == "5001");
			game.Server.SetToday("+1");	// the next day (`today +1` typed to the server) brings its talk in town, once
			const string bonus = "tap Screen_LoginBonus(Clone)/Camera/Anchor/Panel_Button_Menu/Item_00";
			// The new day opens with the login bonus, tapped twice before the map. The town talk
			// is then played with the first choice.
			output = game.Play("1000001", Start, bonus, "wait 3", bonus, "wait 20", Town, "show",
				Event + "0", "wait 10", Message, "wait 3", "tap DIALOG_ADVENTURE_SELECT/Anchor/Common_Button/Button_0", "wait 5", Message, "wait 10", "show");
			// Taken from the new day's first map show, so the events checked are the ones offered
			// before the talk is played.
			string day1 = output.Substring(output.IndexOf("screen: SCREEN_MAP"));
			Assert.Contains("button Map/Camera/Anchor/Panel/Map/Button_Event_0 enabled", day1);
			Assert.DoesNotContain("Button_Event_2", day1);	// no diagnosis on day 1
			Assert.DoesNotContain("Button_Event_0", Game.LastShow(output));
			// The server's day change moved the girl's day count to 1.
			Assert.Equal(1, (int)user["musume"][0]["days"]);
		}
	}

	[Fact]
	public void J19_DiagnosisOpensTheJobTreeAndAJobsDetail()
	{
		const string tree = "Map_JobTree/Camera/Anchor/Panel_Menu/Button_Job/Button_JobTree_";
		const string detail = "Screen_JobTree_Detail(Clone)/Camera/Anchor/Panel_Menu/Panel_Label/";
		const string Back = "tap MainStatus/Camera/Anchor/Panel_Place/Button_Back", Change = "tap Map_JobTree/Camera/Anchor_Top/Panel/Button_Change";
		using (Game game = new Game("+5"))	// the girl's day 5, a day of the diagnosis talk
		{
			game.Play("1000001", Start);
			string output = game.Play("1000001", Start, Town, Event + "2", "wait 10", Message, "wait 15", "show",
				"tap " + tree + "101", "wait 10", "show", Back, "wait 10", Change, "wait 10", "show", Change, "wait 10", "show", Back, "wait 10", "show");
			// Splitting on "screen: " and skipping the text before the first show leaves one entry
			// per show, each starting with its screen name, in this order: tree, detail, second
			// girl's tree, first girl's tree, map.
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(1).ToArray();
			Assert.StartsWith("SCREEN_JOBTREE\n", shows[0]);
			Assert.Contains("button " + tree + "101 enabled", shows[0]);
			Assert.DoesNotContain(tree + "101/Lock", shows[0]);	// her wit meets the nurse's need
			Assert.Contains("texture " + tree + "102/Lock icon_lock_S", shows[0]);
			Assert.StartsWith("SCREEN_JOBTREE_DETAIL", shows[1]);
			Assert.Contains("label " + detail + "Name \"ナース\"", shows[1]);
			Assert.Contains("label " + detail + "CheckBox_00/Label \"知力15以上\"", shows[1]);
			Assert.Contains("texture " + detail + "CheckBox_00/Check check_box_on", shows[1]);
			Assert.StartsWith("SCREEN_JOBTREE\n", shows[2]);	// Back from the detail, then the second girl's tree: none of the first's jobs
			Assert.DoesNotContain(tree + "101", shows[2]);
			Assert.Contains("button " + tree + "101 enabled", shows[3]);	// and the first girl's again
			Assert.StartsWith("SCREEN_MAP\n", shows[4]);	// Back leaves the tree
			Assert.DoesNotContain("Map_JobTree", shows[4]);
			Assert.DoesNotContain(User(game)["talkevent"], t => (string)t["talk_id"] == "5003");
		}
	}

	[Fact]
	public void J20_GraduationThenANewGirlIsNamed()
	{
		const string skip = "tap Screen_Graduation(Clone)/Camera/Anchor/Button_Skip";
		const string name = "Screen_MusumeNameEntry(Clone)/Camera/Anchor/Panel_NameInput/";
		using (Game game = new Game("+21"))	// past the last day (20)
		{
			game.Play("1000001", Start);
			JObject user = User(game);
			string output = game.Play("1000001", Start, "tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 20",
				Message, "wait 8", skip, "wait 5", Message, "wait 5", skip, "wait 8", "show", skip, "wait 3", skip, "wait 1", skip, "wait 5",
				Message, "wait 10", skip, "wait 5", "show", "tap Screen_Graduation(Clone)/Camera/Anchor/Button_Next", "wait 5", Message, "wait 5", "show",
				"tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 30", "show", Message, "wait 3",
				"tap Screen_SelectChara(Clone)/Camera/Anchor/Button_Common/Button_Decide", "wait 10",
				"type " + name + "Input_Area Sora", "tap " + name + "Button_Accept", "wait 5", "tap DIALOG_COMMON/Anchor/Panel_Button/Button_Ok", "wait 60", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Job", "wait 5", "tap Screen_JobMenu(Clone)/Camera/Anchor/Panel_Menu/Button_01", "wait 5", "show",
				"tap Screen_JobList(Clone)/Camera/Anchor/Panel_Menu/MENU_005", "wait 10", "show");
			// Skip(2) drops the text before the first show and the first show itself, so shows[0]
			// is the graduation screen and shows[5] the graduate's status.
			string[] shows = output.Split(new[] { "screen: " }, System.StringSplitOptions.None).Skip(2).ToArray();	// after the counted params
			string wit = Screen.Number(output, "Screen_Graduation(Clone)/Camera/Anchor/Panel_Params/Param_2");	// her wit with the nurse's +10
			// The same string is compared with the job list's entry below, so both screens must
			// show one value.
			Assert.Equal("30", wit);
			Assert.StartsWith("SCREEN_GRADUATION", shows[0]);
			Assert.Contains("button JOB_MAP/Camera/Anchor/Panel_Menu/Button_Job/Button_JobTree_101 disabled", shows[0]);
			Assert.Contains("マネー：5,000", shows[1]);
			Assert.StartsWith("SCREEN_CHARA_SELECT", shows[2]);
			Assert.StartsWith("SCREEN_MAP", shows[3]);
			Assert.Contains("button Map/Camera/Anchor/Panel/Map/Button_Event_0 enabled", shows[3]);	// the new girl's talks of day 0
			Assert.Contains("button Map/Camera/Anchor/Panel/Map/Button_Event_2 enabled", shows[3]);
			Assert.StartsWith("SCREEN_JOBLIST", shows[4]);	// the graduates with her among them
			// The shown count equals the number of graduates, the newest included.
			Assert.Equal(user["job_musume"].Count().ToString(), Screen.Number(shows[4], "Screen_JobList(Clone)/Camera/Anchor/Panel_Numbers/Numbers_Now"));
			Assert.Contains("Label_Name \"ミライ\"", shows[5]);	// her entry in the list shows the wit the graduation showed
			Assert.Equal(wit, Screen.Number(shows[5], "Screen_StatusJobMusume(Clone)/Camera/Anchor/Panel_Menu/Go_Status/Panel_Numbers/Numbers_Param2"));
			// Last is the newest entry, the girl who just graduated.
			JToken graduate = user["job_musume"].Last;
			Assert.Equal("ミライ", (string)graduate["name"]);
			Assert.Equal(101, (int)graduate["job_id"]);	// the diagnosed job
			Assert.Equal("Sora", (string)user["musume"][0]["name"]);
			Assert.Equal(2, (int)user["musume"][0]["girl_id"]);
			// Item 999 holds the 5,000 shown after graduation.
			Assert.Equal(5000, Item(user, 999));
		}
	}
}
