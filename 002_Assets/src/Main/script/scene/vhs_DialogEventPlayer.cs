/*
 * Plays one event effect in a dialog. CreateScreen reads the type from the shared
 * vhs_DataEventPlayer data and builds a vhs_EventPlayer under Anchor/Panel_Lwf. For job unlocks
 * and school level-up students it sets a replacement image first, then loads the effect named
 * after the type. Base dialog creation waits for the player's initialize callback. On opening, the
 * dialog plays the "_play" label. When FINISH arrives, or the skip button fakes it, the dialog
 * releases itself once, and CloseScreen releases the player.
 */
using System;
using UnityEngine;

/// <summary>
/// イベント演出ダイアログ（ターン開始、レベルアップ、新しい建物、ジョブ解放など）
/// vhs_DataEventPlayer.root._eventtype の演出を再生し、終わったら閉じる
/// </summary>
public class vhs_DialogEventPlayer : vhs_DialogBase
{
	public enum DEPTYPE
	{
		SUCCESSMERGE,				// 合成成功
		NEWTURN,					// 新しいターン
		BATTLE,						// バトル開始
		STRESS,						// ストレス発散
		LEVELUPBUILDING,			// 建物レベルアップ
		NEWBUILDING,				// 新しい建物
		NEWSTUDENT,					// 新入生
		NEWSTUDENT4SHOOLLEVELUP,	// 学校レベルアップの新入生
		JOBUNLOCK,					// ジョブ解放
		GRADUATION,					// 卒業
		LEVELUPTOWN,				// 学校（都）レベルアップ
		LEVELUPJOB,					// ジョブレベルアップ
		LEVELUPEQUIP,				// 装備レベルアップ
		OPENFESTIVAL,				// 祭り開始
		FINISHFESTIVAL,				// 祭り終了
	};

	private GameObject _positiongo;
	private vhs_EventPlayer _player;
	private DEPTYPE _type;
	/// <summary>
	/// Set by Close and CloseScreen so that the dialog is released only once.
	/// </summary>
	private bool _isClose;

	public override void CreateScreen( Action<string> listener = null )
	{
		if( listener != null ){
			_listener = listener;
		}
		_isClose = false;
		_type = vhs_DataEventPlayer.root._eventtype;
		_positiongo = transform.Find( "Anchor/Panel_Lwf" ).gameObject;

		_player = new vhs_EventPlayer();
		switch( _type )
		{
		case DEPTYPE.JOBUNLOCK:
			staticdata.job job = vhs_DataPool.root.GetJobFromID( vhs_DataEventPlayer.root._jobid );
			if( job != null ){
				// The job icon slot gets "icon_pc_" plus the job's icon name; if the job is not
				// found, no replacement is set.
				_player.SetReplaceImage( "icon_job", "icon_pc_" + job.jobicon );
			}
			break;
		case DEPTYPE.NEWSTUDENT4SHOOLLEVELUP:
			_player.SetReplaceImage( "st_character", vhs_DataEventPlayer.root._newcharacterimage );
			break;
		}
		// The effect id is the lower-case type name, for example LEVELUPTOWN loads
		// "event_leveluptown".
		_player.Initialize( _positiongo, "event_" + _type.ToString().ToLower(), OnPlayerInitialize );
	}

	private void OnPlayerInitialize( string result )
	{
		base.CreateScreen();
	}

	protected override void OnOpenScreen()
	{
		base.OnOpenScreen();
		_player.Play( OnPlayEvent, "_play" );
	}

	private void OnPlayEvent( string result )
	{
		// Only FINISH closes the dialog; in vhs_EventPlayer the "_play" label produces FINISH as
		// its only event.
		if( result != "FINISH" ){
			return;
		}
		// 新入生は演出が終わったら生徒を表示する
		if( _type == DEPTYPE.NEWSTUDENT ){
			vhs_EventController.root.CallEventPlayerListener( result );
		}
		Close();
	}

	private void Close()
	{
		// A skip and a natural finish can both reach this point, and the guard keeps the dialog
		// from being released twice.
		if( _isClose ){
			return;
		}
		_isClose = true;
		vhs_Controller.root.dialogController.ReleaseDialog( vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER );
	}

	public override void CloseScreen()
	{
		// Set here too, so a FINISH that arrives after closing does not release the dialog again.
		_isClose = true;
		if( _player != null ){
			_player.Release();
			_player = null;
		}
		base.CloseScreen();
	}

	protected override void ButtonClicked( string btnname )
	{
		if( btnname == "Button_Skip" ){
			// A skip takes the same path as a finished effect, including the new student callback.
			OnPlayEvent( "FINISH" );
		}
	}
}
