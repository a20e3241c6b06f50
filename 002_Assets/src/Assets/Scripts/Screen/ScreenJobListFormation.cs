//
// ŒoŒ±’l‘I‘ðŠç—p”wŒi‰æ–Ê
//
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lets the player place a job entry into the formation slot chosen on the formation screen, or
/// clear that slot, and sends the whole five-slot formation after each change.
/// </summary>
public class vhs_ScreenJobListFormation : vhs_ScreenJobListBase {
	private const int	_FORM_MAX	=  5;
	private string[]	_select;
	private int			_index;
	/// @cond
	private static Dictionary<string, int> ui;
	/// @endcond

	public vhs_ScreenJobListFormation() {}

	public override void CreateScreen() {

		_index = vhs_DataFormation.root.selectindex;
		// Slot 0 cannot be cleared, so the Delete button is disabled for it.
		if( _index == 0 ) {
			// ‰£‘jƒXƒƒbƒg‚Æ‚»‚êˆÈŠO‚Å”z’u‚ÌÝ’è‚ªˆÙ‚È‚é‚½‚ßABIndex‚ª0‚Ì‚Æ‚«ˆø‚©‚È‚¢‚Ü‚Ü‚É‚·‚é
			transform.Find("Camera/Anchor/Panel_Menu/Button_Delete").gameObject.GetComponent< UIButton >().isEnabled = false;
		}

		// •K‚¸ _FORM_MAX ŒÂ‚Ì—v‘f‚ðŽ‚Â
		_select = new string[_FORM_MAX];
		// Slots start as "" and only non-null, non-empty formation entries are copied in by
		// position. This assumes the formation has at most _FORM_MAX entries.
		for( int ii = 0; ii < _FORM_MAX; ii++ ) {
			_select[ii] = "";
		}
		string[] formations = vhs_DataPool.root.GetFormation();
		if( formations != null ) {
			for( int ii = 0; ii < formations.Length; ii++ ) {
				if( formations[ii] == null ) {
					continue;
				}
				if( formations[ii] != "" ) {
					_select[ii] = formations[ii];
				}
			}
		}

		InitializeJobList();
		UpdateJobList();

		base.CreateScreen();
	}

	public override void UpdateJobList() {

		base.UpdateJobList();
		for( int ii = 0; ii < _buttonnum; ii++ ) {
			int num = NumberOf( _jobdata[ii]._param.musume_unique );
			if( num != 0 ) {
				// NumberOf is 1-based, so it is decremented to a slot index. An entry in slot 2
				// gives 3, which becomes 2 and is shown as 2. An entry in slot 0 gives 1, which
				// becomes 0 and is replaced by the event theme type.
				if( --num == 0 ) {
					num = vhs_DataBattleOfficial.root.eventEnumResult.eventTheme_found.theme_type;
				}
				_icon[ii].SetSelectNumber( num );
				_icon[ii].SetMask();
			} else {
				_icon[ii].ReleaseSelectNumber();
				_icon[ii].ReleaseCursor();
			}
		}
	}

	private int NumberOf( string id ) {
		// IndexOf returns -1 for an absent ID, so 0 means the entry is not placed.
		return System.Array.IndexOf( _select, id ) + 1;
	}

	public override void ButtonClicked( string btnname ) {

		int index = vhs_DataFormation.root.selectindex;
		switch( btnname ) {
		case "Button_Back":
			vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_FORMATION );
			break;
		case "Button_Sort":
			base.ButtonClicked( btnname );			// •œ‹A
			break;
		case "Button_Delete":
			{
				// Clears the slot from a fresh read of selectindex and sends all five entries.
				_select[index] = "";				//	”z’uíœ
				vhs_Controller.root.networkController.SetFormation( _select, OnSetFormation );
			}
			break;
		default:
			{
				int num = int.Parse( btnname.Substring( _BUTTON_LABEL.Length ) );
				string unique = _jobdata[num]._param.musume_unique;
				// An entry already placed in any slot is ignored. Otherwise it replaces whatever
				// is in the current slot.
				if( NumberOf( unique ) != 0 ) {
					return;
				}
				_select[_index] = unique;
				vhs_Controller.root.networkController.SetFormation( _select, OnSetFormation );
			}
			break;
		}
	}

	private void OnSetFormation( string result ) {
		// This returns to the formation screen whatever the result string is.
		vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_FORMATION );
	}

}
