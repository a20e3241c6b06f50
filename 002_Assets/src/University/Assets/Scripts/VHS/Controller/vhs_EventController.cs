/*
 * Runs the game's story events as chains of callbacks. Each public Play or Check method either
 * opens the event-player dialog after writing an event type to vhs_DataEventPlayer, or looks up a
 * talk-event id and passes it to PlayAdventure. PlayAdventure downloads the adventure and shows
 * it. When an update is requested, it also sends the player's choice and the finish to the server,
 * then calls the shared _listener. _listener, the adventure id and the level-up fields are single
 * slots on the one root instance, so only one flow should run at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class vhs_EventController
{
    /// <summary>
    /// The one shared instance. Its fields carry state between the steps of a flow, since each step
    /// is a separate callback.
    /// </summary>
    public static readonly vhs_EventController root = new vhs_EventController();
    //
    private int						_mapevent;
    //
    private int						_stressdown;
    /// <summary>
    /// Talk id played after a single burst. The 2ND id is used when burst_count is above 1.
    /// </summary>
    private const int				_STRESSDOWN_TALKID_1ST = 10000;
    private const int				_STRESSDOWN_TALKID_2ND = 10001;
    //
    private string					_buildingname;
    /// <summary>
    /// These strings and _buildingname fill the placeholders of the building level-up dialog, and
    /// _buildinglevel decides whether a talk adventure plays first. All are set by
    /// SetLevelUpBuldingParams, which must run before PlayLevelUpBuilding.
    /// </summary>
    private string					_buildingbonusmoney;
    private string					_buildingbonusdrop;
    private string					_buildingopenarbeit;
    private int						_buildinglevel;
    //
    private int						_newbuildingid;
    /// <summary>
    /// The caller's callback for the new-building flow. It is kept apart from _listener because
    /// _listener is re-pointed during that flow.
    /// </summary>
    private Action<string>			_newbuildlistener;
    //
    private int						_unlockjobid;

	/// <summary>
	/// Town level range walked by SetSchoolLevelupDialog, which advances _nowschoollevel by one per
	/// reward dialog.
	/// </summary>
	private int						_nowschoollevel;
	private int						_nextschoollevel;
	private Action<string>			_levelupschoollistener;

	/// <summary>
	/// Characters introduced by a town level-up. PlayNewCharacter consumes them from the front, one
	/// dialog each.
	/// </summary>
	private List<staticdata.character> _newcharacters;

    /// <summary>
    /// Id and update flag of the adventure in progress. The network callbacks read them again after
    /// the download returns.
    /// </summary>
    private int                     _adventureid;
    private bool                    _needupdate;
    /// <summary>
    /// Completion callback for the adventure chain. The entry methods that start an adventure
    /// overwrite it; PlayAdventure itself leaves it as it is.
    /// </summary>
    private Action<string>			_listener;
    //

   public void CheckEventAdventure( vhs_ScreenController.SCREEN_ID currentscreen, Action<string> listener = null )
    {
        // 当初のリスナーを設定する.
        _listener		= listener;

        int					adventureid			= 0;

		// Only the map screen looks up an event: talk event type 1. On any other screen the id
		// stays 0. talk_id is parsed as an integer, so a non-numeric id throws.
		switch (currentscreen)
		{
        case vhs_ScreenController.SCREEN_ID.SCREEN_MAP:

            talkevent_t tevent = vhs_DataPool.root.GetTalkEventFromType(1, -1);
            if (tevent != null && tevent.talk_id != null)
            {
                adventureid = int.Parse(tevent.talk_id);
            }

			break;
		}


		// アドベンチャーがなければ、このまま戻ります.
		if (adventureid == 0)
		{
            // アドベンチャーIDが設定してなければ戻る
            if (_listener != null)
			    _listener(string.Empty);
			return;
		}

		// needupdate is true, so the choice and the finish are sent to the server before the
		// listener runs.
		PlayAdventure(adventureid, true);

	}

    public void CheckMapTalkEvent( int type )
    {
        // The type is kept so OnCheckMapTalkEvent knows which pending id in vhs_DataAdventure to
        // clear.
        _mapevent               = type;
        int adventureid         = 0;
        switch( _mapevent )
        {
        case 2:     // 学校イベント
            adventureid = vhs_DataAdventure.root._mapAdventureID;
            break;
        case 3:     // 診断イベント
            adventureid = vhs_DataAdventure.root._jobDiagnoseID;
            break;
        case 4:     // 都イベント
            adventureid = vhs_DataAdventure.root._musumeAdventureID;
            break;
        }

        // With no pending id, the method returns without touching the map buttons and without
        // calling any listener.
        if (adventureid == 0)
            return;

        // The map buttons stay disabled until OnCheckMapTalkEvent re-enables them.
        vhs_Controller.root.mapController.SetButtonActive(false);

        _listener               = OnCheckMapTalkEvent;
        PlayAdventure( adventureid, true );
    }

	/// <summary>
	/// Runs at the end of the map talk adventure, including when a network error result comes
	/// through. The pending id is therefore cleared either way. Type 3 then opens the job tree for
	/// the current base character, with the map as its back screen.
	/// </summary>
	private void OnCheckMapTalkEvent(string result)
	{
        // 通信できなくても、データを初期化する
        switch( _mapevent )
        {
        case 2:     // 学校イベント
            vhs_DataAdventure.root._mapAdventureID    = 0;
            break;
        case 3:     // 診断イベント
            vhs_DataAdventure.root._jobDiagnoseID     = 0;
            break;
        case 4:     // 都イベント
            vhs_DataAdventure.root._musumeAdventureID = 0;
            break;
        }

        vhs_Controller.root.mapController.UpdateUseButton();
        vhs_Controller.root.mapController.SetButtonActive( true );

        if( _mapevent == 3 )
		{
			// 密度ジョブツリーを開く
			vhs_DataCharacter.root._jobtreeBack			= vhs_ScreenController.SCREEN_ID.SCREEN_MAP;
			vhs_ScreenJobTree.SetCharaID(vhs_DataPool.root.GetMusumeBaseID());
	        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_JOBTREE);
		}

        // チュートリアルの進行状況を進める
        switch( vhs_Controller.root.tutorialController.GetPhase() )
        {
        // Tutorial phases 20 and 24 are advanced once this event has played.
        case 20:
        case 24:
            vhs_Controller.root.tutorialController.NextTutorial(string.Empty);
            break;
        }
	}

	public void CheckRivalTrainningEvent(Action<string> listener)
	{
        // 当初のリスナーを設定する.
        _listener       = listener;

		int adventureid = 0;
		// Talk event type 5. The listener must not be null, because it is called directly when no
		// id is found.
		talkevent_t talk = vhs_DataPool.root.GetTalkEventFromType(5, -1);
		if (talk != null)
		{
			adventureid = int.Parse(talk.talk_id);
		}

        if (adventureid == 0)
		{
			// アドベンチャーIDが設定してなければ戻る
            _listener( string.Empty );
			return;
		}

        // The map buttons stay disabled during the adventure. This controller does not re-enable
        // them here; the listener gets the result.
        vhs_Controller.root.mapController.SetButtonActive( false );
		PlayAdventure(adventureid, true);
	}

	// ライバルアルバイト;
	public void CheckRivalArbeitEvent(int buildingid , Action<string> listener )
	{
        // 当初のリスナーを設定する.
        _listener		= listener;

		int adventureid = 0;

		// アドベンチャーIDが設定してなければ戻る
		if(adventureid == 0)
		{
            _listener( string.Empty );
			return;
		}

        vhs_Controller.root.mapController.SetButtonActive( false );
        PlayAdventure( adventureid, true );
	}

    public void CheckRivalBattleEvent(Action<string> listener)
    {
        // 当初のリスナーを設定する.
        _listener = listener;
        int adventureid = 0;
        // Same lookup as the training check, using talk event type 7.
        talkevent_t talk = vhs_DataPool.root.GetTalkEventFromType(7, -1);
        if (talk != null)
        {
            adventureid = int.Parse(talk.talk_id);
        }

        if (adventureid == 0)
        {
            _listener(string.Empty);
            return;
        }

        vhs_Controller.root.mapController.SetButtonActive( false );
        PlayAdventure(adventureid, true);
    }

    //バトル結果確認
    public void CheckRivalBattleFinishEvent( int date, Action<string> listener )
    {
        // 当初のリスナーを設定する.
        _listener = listener;
        int adventureid = 0;
        battle_talkevent_t tevent = vhs_DataPool.root.GetBattleFinishTalkEvent();
        if (tevent != null && tevent.talk_id != 0 )
        {
            // 受け取った後、アドベンチャーIDをクリアする
            adventureid = tevent.talk_id;
            // The id is zeroed on the pooled object, so the same battle result does not play its
            // adventure a second time.
            tevent.talk_id = 0;
        }

        if (adventureid == 0)
        {
            _listener(string.Empty);
            return;
        }
        PlayAdventure(adventureid, true);
    }

    public void PlayNewTurn( Action<string> listener = null )
	{
		// The event-player dialog chooses what to show from _eventtype, so it is written before
		// SetDialog. The other Play methods below follow the same pattern.
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.NEWTURN;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
	}

	public void PlayDaily(Action<string> listener = null)
	{
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_DAILY, listener);
	}

    public void PlayStartBattle( Action<string> listener = null )
    {
        vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.BATTLE;
        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
    }


	public void UpdateStressDown()
	{
		_stressdown		= 0;
		// Burst status is read from the latest part-time job result. A missing result leaves the
		// flag at 0.
		if( DATAPOOL.root.parttimejob_exec_result != null					// 結果データ有効 かつ
		 && DATAPOOL.root.parttimejob_exec_result.is_burst == 1				// 発動フラグ
		){
			_stressdown	= 1;
		}
	}

	public void PlayStressDown(Action<string> listener)
	{
		// With nothing pending, the listener runs at once. Otherwise the flag is reset first, so a
		// second call does not replay the event.
		if (_stressdown == 0)
		{
			listener(string.Empty);
			return;
		}

		_stressdown			= 0;
		_listener			= listener;

		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.STRESS;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnPlayStressDown);
	}

	private void OnPlayStressDown(string result = "")
	{
		// Example: burst_count 1 plays _STRESSDOWN_TALKID_1ST, burst_count 3 plays
		// _STRESSDOWN_TALKID_2ND.
		int							adventureid				= _STRESSDOWN_TALKID_1ST;
		if( DATAPOOL.root.parttimejob_exec_result != null					// 結果データ有効 かつ
		 && DATAPOOL.root.parttimejob_exec_result.burst_count > 1			// 2回以上発動
		){
			adventureid			= _STRESSDOWN_TALKID_2ND;
		}

		// No server update here. OnFinishAdventure passes an empty result to the listener saved by
		// PlayStressDown.
		PlayAdventure(adventureid, false);
	}

	public void SetLevelUpBuldingParams(string bname, string bmoney, string bdrop, string barbeit, int blevel)
	{
		_buildingname			= bname;
		_buildingbonusmoney     = bmoney;
		_buildingbonusdrop      = bdrop;
		_buildingopenarbeit		= barbeit;

		_buildinglevel			= blevel;
	}

	public void PlayLevelUpBuilding()
	{
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.LEVELUPBUILDING;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnPlayLevelUpBuildingEvent);
	}

	private void OnPlayLevelUpBuildingEvent(string result)
	{
        // Set before any branch, so the level-up dialog follows both the direct path and the
        // adventure. This includes the case where the adventure download fails.
        _listener           = OnPlayLevelUpBuildingTalkEvent;

        int charaid         = vhs_DataPool.root.GetMusumeBaseID();
        staticdata.character charadata = vhs_DataPool.root.GetCharacterDataFromID(charaid);
        if ( charadata == null )
        {
            // データがない場合、直のデータを使用する
            OnPlayLevelUpBuildingTalkEvent(string.Empty);
            return;
        }

        if( _buildinglevel != 2 )
        {
            // レベル2以外では、イベントはありません.
            OnPlayLevelUpBuildingTalkEvent(string.Empty);
            return;
        }

        // 行くか行かないかがランダムなので、イベント付きでアップデートを呼び出す
        int useingid            = UnityEngine.Random.Range( 0, 4 );
        int adventureid         = charadata.building_adventure[useingid];
        // Tutorial phase 13 always plays talk 1033 instead of the random pick.
        if( vhs_Controller.root.tutorialController.GetPhase() == 13 )
        {
            // チュートリアル中は、学生相談の売店
            adventureid         = 1033;
        }

        // イベントを再生する
        PlayAdventure(adventureid, false);
    }

	private void OnPlayLevelUpBuildingTalkEvent(string result)
	{
		vhs_DataDialogCommon.ReplaceTable[] replaces =
		{
			new vhs_DataDialogCommon.ReplaceTable("$BUILDING$", _buildingname),
			new vhs_DataDialogCommon.ReplaceTable("$BUILDINGBONUS_MONEY$", _buildingbonusmoney),
			new vhs_DataDialogCommon.ReplaceTable("$BUILDINGBONUS_DROP$", _buildingbonusdrop),
			new vhs_DataDialogCommon.ReplaceTable("$BUILDINGOPEN_ARBEIT$", _buildingopenarbeit),
		};
		// The replace table pairs each placeholder in the common BUILDING_LEVELUP dialog with the
		// text stored by SetLevelUpBuldingParams.
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.BUILDING_LEVELUP, replaces);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnLevelUpBuildingDialog);
	}

	private void OnLevelUpBuildingDialog(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);

		// The main menu is released and the map shown only after the player closes this dialog.
		vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();	// 行動可能に設定する
        vhs_Controller.root.screenController.SetScreen( vhs_ScreenController.SCREEN_ID.SCREEN_MAP );
    }

	public void SetNewBuilding(int buildingid)
	{
		_newbuildingid			= buildingid;
	}

	public void InitializeNewBuilding()
	{
		_newbuildingid			= 0;
	}

	public int GetNewBuilding()
	{
		return _newbuildingid;
	}

	public void PlayNewBuilding(Action<string> listener)
	{
		_newbuildlistener		= listener;
        // Chain: map scale-up, white fade-in, building refresh under the white mask, fade-out,
        // then the new-building event player.
        vhs_Controller.root.mapController.NewBuilding(_newbuildingid, OnPlayScaleUp);
	}

	private void OnPlayScaleUp(string result)
	{
        vhs_Controller.root.screenEffect.FadeInWhiteMask(OnFadeInWhiteMask);
	}

    private void OnFadeInWhiteMask(string result)
    {
        int newbuildingid                   = _newbuildingid;
        // From here on, GetNewBuilding returns 0.
        _newbuildingid                      = 0;

        // Map buildings are refreshed while the white mask covers the screen.
        vhs_Controller.root.mapController.UpdateBuilding();

        vhs_Controller.root.screenEffect.FadeOutWhiteMask(OnFadeOutWhiteMask);
    }

	private void OnFadeOutWhiteMask(string result)
	{
		vhs_Controller.root.screenController.ViewScreenMask(false);

		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.NEWBUILDING;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnPlayNewBuildingEvent);
	}

	private void OnPlayNewBuildingEvent(string result)
	{
        // 新建物解放のモーダルを表示し終わったときにここにくる.
        // チュートリアル中はそのまま戻る.
        if( vhs_Controller.root.tutorialController.GetPhase() == 11 )
        {
            _newbuildlistener(string.Empty);
            return;
        }
		// Outside tutorial phase 11, _listener is pointed at the reward dialog handler before the
		// caller's listener runs. An adventure the caller then starts with PlayAdventure ends in
		// that dialog, and the caller's listener is called again from OnPlayNewBuildingDialog.
		_listener				= OnPlayNewBuildingTalkEvent;
		_newbuildlistener(string.Empty);
	}

	private void OnPlayNewBuildingTalkEvent(string result)
	{
		vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MISSION_GET_REWARD, null);
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnPlayNewBuildingDialog);
	}

	private void OnPlayNewBuildingDialog(string result)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);

		_newbuildlistener(string.Empty);
	}

	public void SetUnlockJob(int jobid)
	{
		_unlockjobid			= jobid;
	}

	public void InitializeUnlockJob()
	{
		_unlockjobid			= 0;
	}

	public int GetUnlockJob()
	{
		return _unlockjobid;
	}

	public void PlayUnlock(Action<string> listener)
	{
		// The event player reads the job id from vhs_DataEventPlayer, so it is copied there before
		// the dialog opens.
		vhs_DataEventPlayer.root._jobid			= _unlockjobid;
		vhs_DataEventPlayer.root._eventtype		= vhs_DialogEventPlayer.DEPTYPE.JOBUNLOCK;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
	}

	public void PlayGraduation()
	{
		vhs_DataEventPlayer.root._eventtype		= vhs_DialogEventPlayer.DEPTYPE.GRADUATION;
        vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnPlayGraduaion );
	}

	private void OnPlayGraduaion( string result )
	{
		vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_GRADUATION);
	}

    /// <summary>
    /// A slot separate from _listener, set and invoked from outside. CallEventPlayerListener does
    /// nothing while it is null.
    /// </summary>
    private Action<string>              _eventplayerlistener;
	public void SetEventPlayerListener( Action<string> listener )
	{
		_eventplayerlistener        = listener;
	}
	public void CallEventPlayerListener(string result)
	{
		if (_eventplayerlistener != null)
			_eventplayerlistener(result);
	}

	/// <summary>
	/// Flow: the event player, then one new-student dialog per character added between the two
	/// levels, then one reward dialog per level above nowlevel up to nextlevel, then the listener.
	/// </summary>
	public void PlayLevelUpTown(int nowlevel, int nextlevel, Action<string> listener)
	{
		_nowschoollevel				= nowlevel;
		_nextschoollevel			= nextlevel;
		_levelupschoollistener		= listener;

		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.LEVELUPTOWN;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, OnPlayLevelUpTown);
	}

	private void OnPlayLevelUpTown(string result)
	{
		// 新しく追加された生徒データを取得
		_newcharacters				= vhs_DataPool.root.GetNewCharacter(_nowschoollevel, _nextschoollevel);
		CheckNewCharacter();
	}

	/// <summary>
	/// The optional result parameter lets this serve both as a direct call and as the event-player
	/// callback, looping until the list is empty.
	/// </summary>
	private void CheckNewCharacter(string result = "")
	{
		if (_newcharacters.Count > 0)
		{
			PlayNewCharacter();
		}
		else
		{
			SetSchoolLevelupDialog();
		}
	}

	private void PlayNewCharacter()
	{
		// The first character is taken and removed before the dialog, so the callback sees the
		// shortened list. Its first stand_graid entry goes to the event player.
		staticdata.character	character		= _newcharacters[0];

		vhs_DataEventPlayer.root._newcharacterimage		= character.stand_graid[0];
		_newcharacters.RemoveAt(0);

		vhs_DataEventPlayer.root._eventtype				= vhs_DialogEventPlayer.DEPTYPE.NEWSTUDENT4SHOOLLEVELUP;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, CheckNewCharacter);
	}

	private void SetSchoolLevelupDialog()
	{
		// Example: with now 3 and next 5, successive calls show levels 4 and 5. The third call
		// reaches 6 and ends with the listener.
		_nowschoollevel++;

		if (_nowschoollevel > _nextschoollevel)
		{
			_levelupschoollistener(string.Empty);
			return;
		}

		staticdata.schoollevel[] schoollevels = vhs_DataPool.root.getSchoolLevelReward();
		if (schoollevels == null)
		{
			_levelupschoollistener(string.Empty);
			return;
		}

		// Finds the schoollevel row whose ID equals the new level. If no row matches, the listener
		// is called after the loop.
		for (int i = 0; i < schoollevels.Length; i++)
		{
			if (schoollevels[i].ID == _nowschoollevel)
			{
				int rewarditems = schoollevels[i].reward_item_id.Length;
				string rewarditemnames = string.Empty;
				for (int j = 0; j < rewarditems; j++)
				{
					// Zero ids and ids without item data are skipped. Each remaining name starts
					// on a new line.
					if (schoollevels[i].reward_item_id[j] == 0)
						continue;

					staticdata.item rewarditemdata = vhs_DataPool.root.GetItemDataFromId(schoollevels[i].reward_item_id[j]);
					if (rewarditemdata == null)
						continue;

					rewarditemnames += '\n';
					rewarditemnames += rewarditemdata.item_name;
				}

				// A level with no named rewards breaks out and calls the listener, so later levels
				// in the range get no dialog.
				if (rewarditemnames == string.Empty)
				{
					break;
				}

				vhs_DataDialogCommon.ReplaceTable[] replaces =
				{
					new vhs_DataDialogCommon.ReplaceTable("$ITEM$", rewarditemnames),
				};
				vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.SCHOOL_LEVELUP, replaces);
				// OnSchoolLevelupDialog closes this dialog and calls back into this method for the
				// next level.
				vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnSchoolLevelupDialog);
				return;
			}
		}

		_levelupschoollistener(string.Empty);
	}

	private void OnSchoolLevelupDialog(string buttonname)
	{
		vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);

		SetSchoolLevelupDialog();
	}

	public void PlayLevelUpJob(Action<string> listener = null)
	{
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.LEVELUPJOB;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
	}

	public void PlayLevelUpEquip(Action<string> listener = null)
	{
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.LEVELUPEQUIP;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
	}

	public void PlayOpenFestival(Action<string> listener = null)
	{
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.OPENFESTIVAL;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
	}

	public void PlayFinishFestival(Action<string> listener = null)
	{
		vhs_DataEventPlayer.root._eventtype = vhs_DialogEventPlayer.DEPTYPE.FINISHFESTIVAL;
		vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_EVENT_PLAYER, listener);
	}

    public  void PlayMissionAdventure( int id, Action<string> listener = null )
    {
        // Mission adventures report nothing to the server; the listener just gets the finish
        // result.
        _listener       = listener;
        PlayAdventure( id, false );
    }

    /// <summary>
    /// Callers set _listener before calling this. needupdate true makes the chain send the choice
    /// and the finish to the server.
    /// </summary>
    public  void PlayAdventure( int id, bool needupdate = false )
    {
        _adventureid            = id;
        _needupdate             = needupdate;

        vhs_Controller.root.networkController.GetAdventure( _adventureid, OnDownloadAdventure );
    }

    public void PlayTutorialAdventure( int id )
    {
        _adventureid            = id;
        _needupdate             = false;
        // With _listener cleared, the tutorial chain ends without a callback, and needupdate false
        // sends no choice or finish.
        _listener               = null;

        vhs_Controller.root.networkController.GetTutorialAdventureFromID( _adventureid, OnDownloadAdventure );
    }

    private void OnDownloadAdventure( string result )
    {
        // Any result other than rc_normal goes straight to the listener, and no dialog opens.
        if( result != "rc_normal" )
        {
            // エラーが返ってきたらそのまま可能
            if( _listener != null )
                _listener( result );
            return;
        }

        // 受け取ったデータをセットする
        vhs_DataAdventure.root.SetAdventureData( vhs_DataPool.root.GetAdventure() );

        // ダイアログ表示
        vhs_Controller.root.dialogController.SetDialog( vhs_DialogController.DIALOG_ID.DIALOG_ADVENTURE, OnPlayAdventure );
    }

    private void OnPlayAdventure(  string result )
    {
        // アドベンチャー終了
        // 選択があったらそれを通信して結果を受け取る
        if( _needupdate )
        {
            int select	            = vhs_DataAdventure.root.GetSelect();
            // A select of -1 means no choice was made. Without needupdate, a choice is never sent.
            if( select != -1 )
            {
                Debug.Log( "SelectAdventure( id:" + _adventureid + " select:" + select + " )" );
                // The network mask stays up until OnSelectAdventure fails or OnFinishAdventure
                // runs.
                vhs_Controller.root.networkController.SetNetworkMask(true);
                vhs_Controller.root.networkController.SelectAdventure( _adventureid, select, OnSelectAdventure );
                return;
            }
        }

        // 選択していないならそのまま次
        OnSelectAdventure("NO_USE_NETWORK");
    }

    private void OnSelectAdventure(string result)
    {
        if (result != "NO_USE_NETWORK" && result != "rc_normal")
        {
            vhs_Controller.root.networkController.SetNetworkMask(false);

            if (_listener != null)
            {
                _listener(result);
            }

            return;
        }
        // アドベンチャー終了
        if( _needupdate )
        {
            // 状態：アドベンチャー終了
            Debug.Log( "FinishAdventure( id:" + _adventureid + " )" );
            vhs_Controller.root.networkController.FinishAdventure( _adventureid, OnFinishAdventure );
        } else {
            OnFinishAdventure( string.Empty );
        }
    }

    private void OnFinishAdventure( string result )
    {
        // The mask is cleared even on paths that never set it. The listener then receives the
        // finish result, or an empty string when no update was sent.
        vhs_Controller.root.networkController.SetNetworkMask(false);

        if( _listener != null )
            _listener( result );
    }

}
