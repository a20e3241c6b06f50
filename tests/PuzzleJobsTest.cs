using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Game;

// Job J5: a puzzle lesson from the map, left unfinished, resumed at the next start, played by taps and committed.
public class PuzzleJobsTest
{
	const string Prepare = "tap Screen_PrepareTraining(Clone)/Camera/Anchor/";
	/// <summary>
	/// A two-digit index completes the tap, e.g. Piece + "07" for Piece_07.
	/// </summary>
	const string Piece = "tap Screen_PuzzleMain(Clone)/Camera/Anchor/Panel_Puzzle/Piece_";

	[Fact]
	public void J5_PuzzleLessonIsPlayedResumedAndRaisesTheParams()
	{
		using (Game game = new Game())
		{
			JObject user = (JObject)game.Server.Player("1000001")["userdata"];
			// The baselines are read after a first start, so changes a start makes are not counted
			// in the deltas.
			game.Play("1000001", Start);
			int ap = (int)user["ap"]["current"], money = (int)user["item"][0]["num"], stress = (int)user["musume"][0]["param_1003"];
			int[] before = Enumerable.Range(1, 5).Select(i => (int)user["musume"][0]["param_" + i]).ToArray();

			string show = Game.LastShow(game.Play("1000001", Start,
				"tap DIALOG_WEB_VIEW_MAINETENANCE_INFO/Anchor/Panel_Top/Web_View_Button_Back", "wait 15",	// the news of the day
				"tap Map/Camera/Anchor/Panel/Map/Button_Trainning", "wait 10",
				"tap Screen_SelectDifficulty_a(Clone)/Camera/Anchor/Panel_Menu/MENU_00", "wait 10",
				"tap Screen_SelectLesson(Clone)/Camera/Anchor/Panel_Menu/MENU_00", "wait 10",
				Prepare + "Panel_ItemSelect/Button_ItemSelect", "wait 10",
				"tap Screen_PuzzleItemSelect(Clone)/Camera/Anchor/Panel_Menu/Item_00", "wait 2",
				"tap Screen_PuzzleItemSelect(Clone)/Camera/Anchor_Bottom/Panel_Bottom/Button_Decide", "wait 10",
				Prepare + "Common_Button/Button_Accept", "wait 20", "show"));
			Assert.Contains("screen: SCREEN_PUZZLE\n", show);
			Assert.Contains("sprite Screen_PuzzleMain(Clone)/Camera/Anchor/Panel_Puzzle/Piece_35 gem_0", show);
			// The lesson id stays stored while the lesson is unfinished, and the next start
			// resumes from it.
			Assert.Equal(101, (int)user["puzzle_state"]["lesson_id"]);
			// The lesson spends 10 AP. The +1 allows one point back during the play, so 50 before
			// permits at most 41.
			Assert.True((int)user["ap"]["current"] <= ap - 10 + 1);
			Assert.Equal(money - 100, (int)user["item"][0]["num"]);

			// the next start resumes the lesson: the skill clears its gems, three turns of one gem each: at least the first clear line (3)
			const string Board = "Screen_PuzzleMain(Clone)/Camera/Anchor/";
			string output = game.Play("1000001", Start, "show", "tap " + Board + "Panel_ItemList/item_00", "wait 3",
				"tap DIALOG_ITEM_USE/Anchor/Common_Button/Button_Ok", "wait 3", "show", Piece + "00", Piece + "00", "wait 2",
				Piece + "07", Piece + "07", "wait 2", "show", Piece + "14", Piece + "14", "wait 20", "show",
				"tap DIALOG_TRAINING_RESULT/Anchor/Common_Button/Button_Ok", "wait 10", "show");
			int at = output.IndexOf("screen: ", output.IndexOf("BUTTON:Piece_07"));	// the show before the last turn
			// The show before the last turn holds the points so far, and the +1 adds the last
			// turn's single gem. The substring stops at the next show, so no later number is read.
			// For example, 9 shown gives 10, which is a perfect lesson below.
			int points = int.Parse(Screen.Number(output.Substring(at, output.IndexOf("screen: ", at + 1) - at), Board + "Panel_Numbers/Numbers_Point")) + 1;
			Assert.Contains("screen: SCREEN_PUZZLE\n", output);
			// board ends at the first tap of Piece_00, so its last sprite of that piece is the gem
			// the first turn cleared. Only the one digit after gem_ is read, so this holds for
			// gems 0 to 9.
			string board = output.Substring(0, output.IndexOf("BUTTON:Piece_00")), piece = "Panel_Puzzle/Piece_00 gem_0";
			int gem = board[board.LastIndexOf(piece) + piece.Length] - '0';	// the first gem cleared raises its param, never the money (5)
			// Gem n raises param index n - 1; gem_3, for example, expects UpdateParamValue:2. Only
			// the output after the board is searched.
			Assert.Contains("UpdateParamValue:" + (gem - 1) + " value:1", output.Substring(board.Length));
			Assert.Contains("dialogs: DIALOG_TRAINING_RESULT", output);
			Assert.Contains("texture DIALOG_TRAINING_RESULT/Anchor/Panel_Board/Result_Board " + (points >= 10 ? "font_perfectlesson" : "font_lesson_success"), output);
			Assert.Contains("screen: SCREEN_MAP", Game.LastShow(output));
			Assert.Equal(0, (int)user["puzzle_state"]["lesson_id"]);
			int[] after = Enumerable.Range(1, 5).Select(i => (int)user["musume"][0]["param_" + i]).ToArray();
			// For example, 10 points give a rise of 20 over the five params.
			Assert.Equal(points + 5 * 2, after.Sum() - before.Sum());	// the gems cleared and the lesson's +2 for each param
			Assert.Equal(1, (int)user["puzzle"].Single(p => (int)p["item_id"] == 201)["num"]);	// the skill used is gone
			Assert.All(Enumerable.Range(0, 5), i => Assert.True(after[i] >= before[i] + 2));
			Assert.Equal(stress + 5, (int)user["musume"][0]["param_1003"]);	// the lesson's change
			Assert.Equal(1, (int)game.Server.Player("1000001")["achievement"]["daily_status"]["2"]);	// today's lesson mission cleared
		}
	}
}
