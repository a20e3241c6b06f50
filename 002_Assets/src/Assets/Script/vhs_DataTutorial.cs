/// <summary>
/// チュートリアルの段階（vhs_TutorialController の段階番号の別名）
/// </summary>
public class vhs_DataTutorial
{
	public static class PHASE
	{
		public const int GRADUATED_INPUT = (int)vhs_ScreenController.TUTORIAL_ID.TUTORIAL_22_BATTLE_EQUIPMENT;	// 卒業した娘のジョブに装備
	}
}
