/*
 * Checks merging two jobs and parting with two from the job menu, reading both the shown screens
 * and the server's userdata afterwards. Money reads an item count fresh from the server on each
 * call, so values taken before a run can be compared with ones after. Job looks a job up by its
 * unique id and gives null once the job is gone, which is how removals are asserted.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

// Jobs J16, J17: merging jobs; the job list and parting with jobs (player 1000001 holds data/jobs.json's graduates,
// newest first: j_3 ハナ and j_4 ソラ (見習い), j_5 ヒカル (アイドル), then the two in the formation).
public class JobJobsTest
{
	/// <summary>
	/// Start with the news closed, so the runs begin in the town.
	/// </summary>
	const string Start = "wait 20\ntap ScreenTop\nwait 60\ntap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back\nwait 10";
	/// <summary>
	/// Ends partway into the job menu's path so each test appends the button it taps.
	/// </summary>
	const string JobMenu = "tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Job\nwait 5\ntap Screen_JobMenu(Clone)/Camera/Anchor/Panel_Menu/";

	static JObject Job(JObject user, string unique)
	{
		// FirstOrDefault gives null when no job carries this id, so a removed job reads as null.
		return (JObject)user["job_musume"].FirstOrDefault(j => (string)j["musume_unique"] == unique);
	}

	static int Money(Game game, int item)
	{
		// First throws when player 1000001 has no entry for this item.
		return (int)game.Server.Player("1000001")["userdata"]["item"].First(i => (int)i["item_id"] == item)["num"];
	}

	[Fact]
	public void J16_MergeJobsGrowsTheBaseAndUsesUpTheMaterial()
	{
		const string merge = "Screen_MergeJob(Clone)/Camera/AnchorC/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			int money = Money(game, 999);
			// The list is newest first, so the base MENU_000 is ハナ (j_3) and the material MENU_001
			// is ソラ (j_4); a show is taken before and after the merge.
			string output = game.Play("1000001", Start, JobMenu + "Button_00", "wait 5",
				"tap Screen_MergeJobBase(Clone)/Camera/Anchor/Panel_Menu/MENU_000", "wait 5",
				"tap " + merge + "Panel_Merge/Button_Material", "wait 5",
				"tap Screen_MergeJobMaterial(Clone)/Camera/Anchor/Panel_Menu/MENU_001", "wait 5", "show",
				"tap " + merge + "Panel_Button/Button_Merge", "wait 20", "show");
			// The merge screen's show before merging, from its screen line on.
			string ready = output.Substring(output.IndexOf("screen: SCREEN_MERGE_JOB\n"));
			Assert.Contains("label " + merge + "Panel_Merge/Label_Base \"ハナ\"", ready);
			Assert.Contains("label " + merge + "Panel_Merge/Label_Material \"ソラ\"", ready);
			// The cost prints with a comma, from the c digit sprite.
			Assert.Equal("10,000", Screen.Number(ready, merge + "Panel_Merge/Numbers_Money"));
			string show = Game.LastShow(output);
			Assert.Contains("dialogs: DIALOG_MERGE_JOB_RESULT", show);
			Assert.Equal("20", Screen.Number(show, "DIALOG_MERGE_JOB_RESULT/AnchorB/Panel_Merge/Numbers_Param0"));
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			JObject grown = Job(user, "j100000001_3");
			Assert.Equal(1, (int)grown["job_grow"]);
			// Parameters 1 to 5 of the grown base after one merge.
			Assert.Equal(new[] { 20, 14, 20, 18, 20 }, Enumerable.Range(1, 5).Select(p => (int)grown["param_" + p]));
			// The material (j_4) is gone from the userdata.
			Assert.Null(Job(user, "j100000001_4"));
			// Money drops by the shown 10,000.
			Assert.Equal(money - 10000, Money(game, 999));
		}
	}

	[Fact]
	public void J17_JobListShowsTheJobsAndPartingRemovesThem()
	{
		const string delete = "Screen_JobDelete(Clone)/Camera/";
		using (Game game = new Game())
		{
			game.Play("1000001", Start);
			// Item 997 before parting, to compare with the 20 the sale dialog shows.
			int points = Money(game, 997);
			// Job list and the first job's status, then back through the map to the parting
			// screen, selecting MENU_001 and MENU_002 (j_4 and j_5) and confirming.
			string output = game.Play("1000001", Start, JobMenu + "Button_01", "wait 5", "show",
				"tap Screen_JobList(Clone)/Camera/Anchor/Panel_Menu/MENU_000", "wait 10", "show",
				"tap MainStatus/Camera/AnchorB/Panel_Menu/MainMenuButton_Map", "wait 5", JobMenu + "Button_02", "wait 5",
				"tap " + delete + "Anchor/Panel_Menu/MENU_001", "tap " + delete + "Anchor/Panel_Menu/MENU_002",
				"tap " + delete + "Anchor_Bottom/Panel_Bottom/Button_Decide", "wait 5", "show",
				"tap DIALOG_SELL/Anchor/Panel_Button/Button_Yes", "wait 10", "show");
			string list = output.Substring(output.IndexOf("screen: SCREEN_JOBLIST"));
			// Five jobs listed, so MENU_004, the fifth entry, is present and enabled.
			Assert.Equal("5", Screen.Number(list, "Screen_JobList(Clone)/Camera/Anchor/Panel_Numbers/Numbers_Now"));
			Assert.Contains("button Screen_JobList(Clone)/Camera/Anchor/Panel_Menu/MENU_004 enabled", list);
			string status = output.Substring(output.IndexOf("screen: SCREEN_STATUS_JOB_MUSUME"));
			// MENU_000 is the newest job, ハナ.
			Assert.Contains("Go_Common/Panel_Label/Label_Name \"ハナ\"", status);
			Assert.Contains("Go_Common/Panel_Label/Label_Job \"見習い\"", status);
			string sell = output.Substring(output.IndexOf("dialogs: DIALOG_SELL\n"));
			Assert.Equal("20", Screen.Number(sell, "DIALOG_SELL/Anchor/Panel_Number/Numbers_Point"));
			string show = Game.LastShow(output);
			Assert.Contains("dialogs: DIALOG_SELL_FINISH", show);
			// Five jobs less the two parted with leaves three.
			Assert.Equal("3", Screen.Number(show, delete + "Anchor/Panel_Numbers/Numbers_Now"));
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			Assert.Null(Job(user, "j100000001_4"));
			Assert.Null(Job(user, "j100000001_5"));
			Assert.Equal(3, user["job_musume"].Count());
			// Item 997 rises by the 20 shown in the sale dialog.
			Assert.Equal(points + 20, Money(game, 997));
		}
	}
}
