/// <summary>
/// チュートリアルの段階（vhs_TutorialController の段階番号の別名）
/// </summary>
public class TutorialController
{
	public static class TUTORIAL_PHASE
	{
		/// <summary>
		/// The value is cast to int so it can be used as a plain integer constant beside the other
		/// phase numbers.
		/// </summary>
		public const int FORMATION_EVENT_WIN_FIRST = (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_26_FESTIVAL_MUSUME_MEET;	// お祭りの初戦
	}

	public enum PHASE
	{
		FREEFIELD = CONSTPARAM.DEF_TUTORIAL.END_STEP,		// マップを自由に動かせる
	}
}
