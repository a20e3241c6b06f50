/*
 * Mission list screen. CreateScreen requests the list, OnNetworkResultList filters the received
 * missions into _mission_list, InitButton makes one button per mission, and UpdateMissionButton
 * fills them for the selected tab. The buttons form a pool sized to the whole list: each tab
 * refills them from index 0 with missions of its type and deactivates the rest. Clicking a mission
 * stores it and its state in vhs_DataMission.root, then requests details and opens the detail
 * dialog. The last tab clicked is kept in vhs_DataMission.root.lasttab and used when the buttons
 * are built.
 */
using UnityEngine;
using System.Collections.Generic;

public class vhs_ScreenMission : vhs_ScreenBase {

	private const float _BUTTON_BETWEEN = -160.0f;
	private const string _BUTTON_LABEL = "Mission_";
	private const string _ITEM_PASS = "Camera/Anchor/Panel_Menu";
	private const string _TAB_PASS = "Camera/Anchor/Panel_Tab/Tabs";
	private const string _SCROLL_PASS = "Camera/Anchor/Button_Common/Scroll Bar";
	/// <summary>
	/// Values of mission_type; Tab_01, Tab_02 and Tab_03 select these in that order.
	/// </summary>
	private const int _MISSION_TYPE_NORMAL = 0;
	private const int _MISSION_TYPE_DAILY = 1;
	private const int _MISSION_TYPE_LOOP = 2;

	/// <summary>
	/// When CheckApple returns true, missions with an ID above this value are dropped from the
	/// list.
	/// </summary>
	private const int _CONTRIBUTION = 900;
	private const int _ANDROID_REVIEW = 902;
	private const int _IOS_REVIEW = 903;

	private const int _DRAGGABLE_NUM = 3; //スクロールバーを出すボタン数


	public GameObject _prefabButton;
	private GameObject[] _button;
	private int _buttonnum = 0;
	private List<staticdata.mission> _mission_list;
	private int _selectindex = 0;
	private int _view_type;	//TABのタイプ
	private GameObject parent;

	/// <summary>
	/// Computed by GetMissionStatus. NEW_COMPLETE is treated like COMPLETE for both ordering and
	/// sprites.
	/// </summary>
	public enum _MISSION_STATE {
		DEFAULT,
		NEW,
		COMPLETE,
		NEW_COMPLETE,
		HIDE
	}


	public override void CreateScreen() {
		vhs_Controller.root.networkController.GetMissionList(OnNetworkResultList);
	}

	/// <summary>
	/// An unknown tab name leaves _view_type unchanged, but the name is still used to find the tab
	/// checkbox, so the tab must exist.
	/// </summary>
	private void UpdateMissionButton( string btnname = "Tab_01" ){
		
		//クエスト一覧スクロールを止める
		parent.GetComponent< UIDraggablePanel >().enabled = false;
		transform.Find( _SCROLL_PASS ).gameObject.SetActive( false );
		
		int buttonnum = 0;
		switch( btnname ){
		case "Tab_01":
			_view_type = _MISSION_TYPE_NORMAL;
			break;
		case "Tab_02":
			_view_type = _MISSION_TYPE_DAILY;
			break;
		case "Tab_03":
			_view_type = _MISSION_TYPE_LOOP;
			break;
		}

		//選択中のボタン以外は色を変える
        transform.Find( "Camera/Anchor/Panel_Tab/Tabs/" + btnname ).GetComponent<UICheckbox>().isChecked = true;

		List< staticdata.mission > new_miss_list = new List< staticdata.mission >();
		List< staticdata.mission > complete_miss_list = new List< staticdata.mission >();
		List< staticdata.mission > hide_miss_list = new List< staticdata.mission >();

		//入替え
		for( int count = 0; count < _buttonnum; count++ ) {
			switch( GetMissionStatus( _mission_list[ count ] ) ) {
			case _MISSION_STATE.COMPLETE:
			case _MISSION_STATE.NEW_COMPLETE:
				complete_miss_list.Add( _mission_list[ count ] );
				break;
			case _MISSION_STATE.NEW:
				new_miss_list.Add( _mission_list[ count ] );
				break;
			default:
				hide_miss_list.Add( _mission_list[ count ] );
				break;
			}
		}
		complete_miss_list.AddRange( new_miss_list );
		complete_miss_list.AddRange( hide_miss_list );

		for( int count = 0; count < _buttonnum; count++ ) {
			_mission_list[ count ] = complete_miss_list[ count ];
		}


		// count walks every mission, while buttonnum advances only for buttons actually filled, so
		// the shown buttons stay contiguous from index 0.
		for( int count = 0; count < _buttonnum; count++ ) {
			if( _mission_list[ count ].mission_type != _view_type ) {
				continue;
			}
			_button[ buttonnum ].transform.Find( "Sprite_Complete" ).gameObject.SetActive( false );
			_button[ buttonnum ].transform.Find( "Sprite_New" ).gameObject.SetActive( false );
			switch( GetMissionStatus( _mission_list[ count ] ) ) {
			case _MISSION_STATE.COMPLETE:
			case _MISSION_STATE.NEW_COMPLETE:
				_button[ buttonnum ].transform.Find( "Sprite_Complete" ).gameObject.SetActive( true );
				break;
			case _MISSION_STATE.NEW:
				_button[ buttonnum ].transform.Find( "Sprite_New" ).gameObject.SetActive( true );
				break;
			case _MISSION_STATE.HIDE:
				// This continue applies to the for loop, so a hidden mission uses no button and
				// its slot goes to the next mission.
				continue;
			default:
				break;
			}
			_button[ buttonnum ].SetActive( true );
			// The displayed ID is padded to four digits, e.g. 7 becomes "0007". The name uses two
			// digits ("Mission_07"), and ButtonClicked parses it back.
			_button[ buttonnum ].transform.Find( "Numbers" ).GetComponent< vhs_Number >().UpdateNumber( _mission_list[ count ].ID.ToString( "D4" ), vhs_Number.NumberColor.BASECOLOR );
			_button[ buttonnum ].transform.Find( "Label_Name" ).GetComponent< UILabel >().text = _mission_list[ count ].mission_title;
			_button[ buttonnum ].transform.Find( "Image" ).GetComponent< UITexture >().mainTexture = Resources.Load( "mission_image/" + _mission_list[ count ].mission_icon ) as Texture2D;
			_button[ buttonnum ].name = _BUTTON_LABEL + _mission_list[ count ].ID.ToString( "D2" );
			buttonnum++;
		}
		// Both branches reset the scroll bar to the top, so switching tabs always starts at the
		// first button.
		if( buttonnum > _DRAGGABLE_NUM ){
			//クエスト一覧スクロールを出す
			parent.GetComponent< UIDraggablePanel >().enabled = true;
			transform.Find( _SCROLL_PASS ).gameObject.SetActive( true );
			UIScrollBar scrollbar;
			scrollbar = transform.Find( _SCROLL_PASS ).gameObject.GetComponent< UIScrollBar >();
			scrollbar.scrollValue = 0.0f;
		}else{
			UIScrollBar scrollbar;
			scrollbar = transform.Find( _SCROLL_PASS ).gameObject.GetComponent< UIScrollBar >();
			scrollbar.scrollValue = 0.0f;
		}
		
		//余りは非アクティブにする
		for( ; buttonnum < _buttonnum; buttonnum++ ) {
			_button[ buttonnum ].SetActive( false );
		}
	}
	
	public void ButtonClicked( string btnname ) {
		// Any name containing "Tab_" is treated as a tab. lasttab is stored only after the buttons
		// have been updated.
		if( btnname.IndexOf( "Tab_" ) != -1 ){
			UpdateMissionButton( btnname );
			vhs_DataMission.root.lasttab = btnname;
			return;
		}

		switch( btnname ) {
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
			break;
		default:
			// The suffix after "Mission_" is the mission ID, e.g. "Mission_07" gives 7.
			int buttonindex = int.Parse( btnname.Substring( _BUTTON_LABEL.Length ) );
			vhs_DataMission.root.data = SearchMissionDataFromID( buttonindex );
			vhs_DataMission.root.state = GetMissionStatus(vhs_DataMission.root.data);

			//	詳細情報を取るデータを取得します
			vhs_Controller.root.networkController.GetMissionDetail( buttonindex, OnNetworkResultDetail );
			break;
		}
	}
	
	/// <summary>
	/// Must run after _mission_list and _buttonnum are set. The names and positions given here are
	/// overwritten per tab by UpdateMissionButton.
	/// </summary>
	private void InitButton() {
		parent = transform.Find( _ITEM_PASS ).gameObject;
		_button = new GameObject[ _buttonnum ];
		for( int count = 0; count < _buttonnum; count++ ) {
			_button[ count ] = NGUITools.AddChild( parent, _prefabButton );
			_button[ count ].name = _BUTTON_LABEL + _mission_list[ count ].ID.ToString( "D2" );
			_button[ count ].transform.localPosition = new Vector3( 0.0f, count * _BUTTON_BETWEEN, 0.0f );
		}

		UpdateMissionButton( vhs_DataMission.root.lasttab );
	}

	/// <summary>
	/// Linear search that returns the first mission with a matching ID, or null if none matches.
	/// </summary>
	private staticdata.mission SearchMissionDataFromID( int ID ) {
		for( int count = 0; count < _buttonnum; count++ ) {
			if( _mission_list[ count ].ID == ID ) {
				return _mission_list[ count ];
			}
		}
		return null;
	}

	/// <summary>
	/// Daily missions read daily_status, and all others read total_status, both keyed by the ID as
	/// a string. A mission in new_mission is NEW, or NEW_COMPLETE if its status is 1. Otherwise
	/// status 0 gives DEFAULT, 1 gives COMPLETE, 2 gives HIDE, and any other value falls through to
	/// DEFAULT.
	/// </summary>
	private _MISSION_STATE GetMissionStatus( staticdata.mission mission ) {
		var _id = mission.ID.ToString();
		if( mission.mission_type == _MISSION_TYPE_DAILY ) {
			// new_mission は 本日の新着クエスト
			for( int count = 0; count < DATAPOOL.root.achievement_enum_result.new_mission.Length; count++ ) {
				if( _id == DATAPOOL.root.achievement_enum_result.new_mission[ count ] ) {
					if( DATAPOOL.root.achievement_enum_result.achievement.daily_status[ _id ] == 1 ) {
						return _MISSION_STATE.NEW_COMPLETE;
					}
					return _MISSION_STATE.NEW;
				}
			}
			if( DATAPOOL.root.achievement_enum_result.achievement.daily_status[ _id ] == 0 ) {
				return _MISSION_STATE.DEFAULT;
			} else if( DATAPOOL.root.achievement_enum_result.achievement.daily_status[ _id ] == 1 ) {
				return _MISSION_STATE.COMPLETE;
			} else if( DATAPOOL.root.achievement_enum_result.achievement.daily_status[ _id ] == 2 ) {
				return _MISSION_STATE.HIDE;
			}
		} else {
			for( int count = 0; count < DATAPOOL.root.achievement_enum_result.new_mission.Length; count++ ) {
				if( _id == DATAPOOL.root.achievement_enum_result.new_mission[ count ] ) {
					if( DATAPOOL.root.achievement_enum_result.achievement.total_status[ _id ] == 1 ) {
						return _MISSION_STATE.NEW_COMPLETE;
					}
					return _MISSION_STATE.NEW;
				}
			}
			if( DATAPOOL.root.achievement_enum_result.achievement.total_status[ _id ] == 0 ) {
				return _MISSION_STATE.DEFAULT;
			} else if( DATAPOOL.root.achievement_enum_result.achievement.total_status[ _id ] == 1 ) {
				return _MISSION_STATE.COMPLETE;
			} else if( DATAPOOL.root.achievement_enum_result.achievement.total_status[ _id ] == 2 ) {
				return _MISSION_STATE.HIDE;
			}
		}

		return _MISSION_STATE.DEFAULT;
	}

	private void OnNetworkResultList( string result ) {
		// On an error, ReturnToMap is passed along and the base screen is still created, but no
		// buttons are built.
		if( CheckNetworkError( result, ReturnToMap ) ) {
			base.CreateScreen();
			return;
		}

		staticdata.mission[] mission = DATAPOOL.root.achievement_enum_result.mission_found;

		_mission_list = new List< staticdata.mission >();
		for( int num = 0; num < mission.Length; num++ ) {
			// The filter is applied before _buttonnum is taken, so the button pool covers only the
			// missions that pass it.
			if( vhs_DataPool.root.CheckApple() ) {
				if( mission[ num ].ID > _CONTRIBUTION ) {
					continue;
				}
			}
			_mission_list.Add( mission[ num ] );
		}

		_buttonnum = _mission_list.Count;

		InitButton();
		base.CreateScreen();
	}

	/// <summary>
	/// Applies the same filtering and setup as OnNetworkResultList.
	/// </summary>
	private void OnNetworkResultLesson( string result ) {
		if( CheckNetworkError( result, ReturnToMap ) ) {
			base.CreateScreen();
			return;
		}

		staticdata.mission[] mission = DATAPOOL.root.achievement_enum_result.mission_found;

		_mission_list = new List< staticdata.mission >();
		for( int num = 0; num < mission.Length; num++ ) {
			if( vhs_DataPool.root.CheckApple() ) {
				if( mission[ num ].ID > _CONTRIBUTION ) {
					continue;
				}
			}
			_mission_list.Add( mission[ num ] );
		}

		_buttonnum = _mission_list.Count;

		InitButton();
		base.CreateScreen();
	}

	//	詳細情報が降ってきたら情報ダイアログを出す
	private void OnNetworkResultDetail( string result ) {
		//	問題が起こった場合は無視して終了する（エラーダイアログは出る）
		if( CheckNetworkError( result ) ) {
			return;
		}


		// The mission and its state were stored in vhs_DataMission.root by ButtonClicked before
		// the detail request was sent.
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
	}
}
