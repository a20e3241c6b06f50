/*
 * Builds one selectable plate per event matching entry, each showing the rival's name, school
 * level and job icons. Clicking a plate stores that plate's index and matching entry, then opens
 * the confirm screen. Back returns to the formation screen.
 */
using UnityEngine;
public class vhs_ScreenBattleOfficialSelectContender : vhs_ScreenBase
{
	//-------------------------------------------------定数--------------------------------------------------//

	private const string _ITEM_LABEL = "Item_";
	private const string _ITEM_PASS  = "Camera/Anchor/Panel_Menu";

	private const string _SCROLL_PASS  = "Camera/Anchor/Button_Common/Scroll Bar";

	//ボタンのオフセット
	private const float _BUTTON_OFFSET = -172;
	//スクロールなしで表示できる対戦相手の最大数
	private const int _CONTENDER_MAX = 3;

	//外部変数-----------------------------------------------------------------

	//生成するボタンのプレハブ
	public UnityEngine.GameObject _prefabButton;
	
	//非公開変数-----------------------------------------------------------------
	private UnityEngine.GameObject[]	_button;
	private vhs_ContenderSelectorPlate[] _contenderPlateList;
	private staticdata.eventtheme _data;
	
	private UnityEngine.GameObject		_parent;
	private event_matching_t[]	_matching;


	//-------------------------------------------------■■■--------------------------------------------------//
	public override void CreateScreen()
	{
		_matching = vhs_DataBattleOfficial.root.eventMatching;
		_data = vhs_DataBattleOfficial.root.data;
		int school_level = _data.ID;
		int theme_type = vhs_DataBattleOfficial.root.eventEnumResult.eventTheme_found.theme_type;
		_parent = transform.Find(_ITEM_PASS).gameObject;
		
		//_matchingの長さで確保
		_button = new UnityEngine.GameObject[_matching.Length];
		_contenderPlateList = new vhs_ContenderSelectorPlate[_button.Length];
		
		//ボタンを生成
		for (int ButtonCounter = 0; ButtonCounter < _button.Length;ButtonCounter++)
		{
			//プレハブからボタンを生成
			_button[ButtonCounter] = NGUITools.AddChild(_parent,_prefabButton);
			Vector3 tmpPos = _button[ButtonCounter].transform.localPosition;
			_button[ButtonCounter].transform.localPosition = new Vector3(tmpPos.x, tmpPos.y + (_BUTTON_OFFSET * ButtonCounter), tmpPos.z);
			_button[ButtonCounter].name = _ITEM_LABEL + ButtonCounter.ToString("D2");

			_contenderPlateList[ButtonCounter] = _button[ButtonCounter].GetComponent<vhs_ContenderSelectorPlate> ();
			_contenderPlateList[ButtonCounter].initialization ();
			_contenderPlateList[ButtonCounter].SetPlayerName(_matching[ButtonCounter].rival_name);
			_contenderPlateList[ButtonCounter].SetSchoolLevel(_matching[ButtonCounter].rival_level);

			int[] jobArray = new int[]{
				_matching [ButtonCounter].rival_job1,
				_matching [ButtonCounter].rival_job2,
				_matching [ButtonCounter].rival_job3,
				_matching [ButtonCounter].rival_job4,
				_matching [ButtonCounter].rival_job5,

			};
			// theme_type sets how many job icons are shown, and the first job is moved to the end:
			// jobs a, b, c, d, e with theme_type 3 give b, c, a.
			int[] shiftJobArray = new int[theme_type];
			for (int i = 0; i < shiftJobArray.Length; i++) {
				if (i == 0) {
					//先頭は末尾に持っていく
					shiftJobArray [theme_type - 1] = jobArray [i];
				} else {
					//それ以外は前に詰める
					shiftJobArray [i - 1] = jobArray [i];
				}
			}
			_contenderPlateList[ButtonCounter].SetJobIcon(shiftJobArray);
		}

		// The drag component is removed during this tutorial phase, or when every plate already
		// fits without scrolling.
		if(vhs_Controller.root.tutorialController.GetPhase()==TutorialController.TUTORIAL_PHASE.FORMATION_EVENT_WIN_FIRST || _button.Length <=_CONTENDER_MAX)
		{
			Destroy(_parent.GetComponent<UIDraggablePanel>());
		}

		base.CreateScreen();

	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// ボタンが押された時のコールバック。UIで登録する必要アリ。
	/// </summary>
	/// <param name="btnname">Button name.</param>
	//--------------------------------------------------------------------------
	public void ButtonClicked(string btnname)
	{
		switch (btnname)
		{
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_FORMATION);
			break;
		default:
			// The number after the "Item_" prefix is the plate index, so Item_02 selects
			// _matching[2].
			int label = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
			vhs_DataBattleOfficial.root.selectedContender = label;
			vhs_DataBattleOfficial.root.selectedMatching = _matching[label];
			vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_CONFIRM);
			break;
		}
	}
	
	private void OnNetworkResult(string result)
	{
		
		// ネットワークエラー
		if (CheckNetworkError(result))
		{
			return;
		}
	}
}
