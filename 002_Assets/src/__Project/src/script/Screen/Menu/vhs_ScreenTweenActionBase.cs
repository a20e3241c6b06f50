/*
 * Plays the vhs_TweenAction components of the _tweenPanel objects in phase order. CreateScreen
 * collects and initializes them, and OnOpenScreen arms an open run. Update then starts every
 * action whose _phase matches the current phase, and moves to the next phase once none of them
 * reports state 3. Open runs climb from 0 past _lastPhase and close runs descend from _lastPhase
 * below 0, and both end in the END state, which callers can read or set through state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class vhs_ScreenTweenActionBase : vhs_ScreenBase
{
	// オープン //
	public const int ACTION_TYPE_OPEN = 0;
	public const int ACTION_TYPE_CLOSE = 1;
	
	// 初期化 //
	public const int ACTION_STATE_NONE = 0;
	public const int ACTION_STATE_INIT = 1;
	public const int ACTION_STATE_START = 2;
	public const int ACTION_STATE_ACTION = 3;
	public const int ACTION_STATE_END = 4;
	
	
	// パネル //
	public GameObject[] _tweenPanel;
	
	// 変化後 //
    public int _lastPhase;
	
	// 内部関数 //
	private int _type;	// 処理タイプ.
    private int _state;	// ステート.
    private int _currentPhase;
    private List<vhs_TweenAction> _tweenActionList;
    private List<vhs_TweenAction> _currentActionList;	// 状態調査用.
	
	
	/// <summary>
	/// initialize.
	/// </summary>
    public override void CreateScreen()
    {
		_tweenActionList	= new List<vhs_TweenAction>() ;
		_currentActionList	= new List<vhs_TweenAction>() ;
		
		// Each panel must carry a vhs_TweenAction; a missing one adds null, and the initialization
		// loop below then throws.
		for( int loop = 0; loop < _tweenPanel.Length; loop++ )
		{
			vhs_TweenAction tweenAction	= _tweenPanel[loop].GetComponent<vhs_TweenAction>();
			_tweenActionList.Add( tweenAction );
        }
		
		for( int loop = 0; loop < _tweenActionList.Count; loop++ )
		{
			// オープンとクローズは同じ初期化でOK.
			_tweenActionList[loop].initialization( ACTION_TYPE_OPEN );
		}
		
		_type	= ACTION_TYPE_OPEN;
		// Update ignores INIT, so nothing plays until OnOpenScreen arms the run.
		_state	= ACTION_STATE_INIT;

		// ベースクラスのCreateScreen処理.
		base.CreateScreen();
    }
	
	// OVERRIDE //
	#region OVERRIDE
	
	/// <summary>
	/// オープンイベント.
	/// </summary>
	public override void OnOpenScreen()
	{
		initAction( ACTION_TYPE_OPEN );
		
		base.OnOpenScreen();
	}
		
	#endregion 
	
	/// <summary>
	/// Inits the action.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	private void initAction( int type )
    {
		_type		= type;
		// Open runs start at phase 0 and count up; close runs start at _lastPhase and count down.
		_currentPhase = 0;
		if( _type == ACTION_TYPE_CLOSE )
		{
			_currentPhase	= _lastPhase;
		}
		_state = ACTION_STATE_START;
    }
	
	/// <summary>
	/// Starts the action.
	/// </summary>
	private void startAction()
	{
		updateActionList();
		_state	= ACTION_STATE_ACTION;
    }
	
	/// <summary>
	/// Updates the last.
	/// </summary>
	private	void updateActionList()
    {
		// Rebuilds the list for _currentPhase and starts its actions. A phase with no actions
		// leaves the list empty, so the next tweenAction call advances again one frame later.
		_currentActionList.Clear();
		for( int loop = 0; loop < _tweenActionList.Count; loop++ )
		{
            if( _tweenActionList[loop]._phase == _currentPhase )
            {
                _currentActionList.Add( _tweenActionList[loop] );
            }
        }
		
		for( int loop = 0; loop < _currentActionList.Count; loop++ )
		{
            _currentActionList[loop].start();
        }
    }
	
	/// <summary>
	/// Update this instance.
	/// </summary>
    public virtual void Update()
    {
        switch( _state )
        {
			case ACTION_STATE_NONE:
			break;
		case ACTION_STATE_INIT:
			break;
		// START lasts one frame, because startAction launches the first phase and switches to
		// ACTION.
		case ACTION_STATE_START:
			startAction();
			break;
		case ACTION_STATE_ACTION:
			tweenAction();
			break;
		case ACTION_STATE_END:
			break;
        }
    }

	/// <summary>
	/// Tweens the action.
	/// </summary>
    private void tweenAction()
    {
        int _actionCount	= 0;
		
		for( int loop = 0; loop < _currentActionList.Count; loop++ )
		{
            if( _currentActionList[loop].state == 3 )
            {
                _actionCount++ ;
            }
        }
		
        // Advances only once no current action reports state 3. Example: an open run with
        // _lastPhase 2 plays phases 0, 1 and 2, then 3 exceeds 2 and the run ends without calling
        // updateActionList.
        if( _actionCount == 0 )
        {
			switch( _type )
			{
				case ACTION_TYPE_OPEN:
					_currentPhase++;
					if( _lastPhase < _currentPhase )
					{
						_state = ACTION_STATE_END;
						return;
					}
				break;
                case ACTION_TYPE_CLOSE:
					_currentPhase--;
					if( _currentPhase < 0 )
					{
						_state = ACTION_STATE_END;
						return;
					}
				break;
			}
			 
            updateActionList();
        }
    }
	
	
	/// <summary>
	/// Gets or sets the state.
	/// </summary>
	/// <value>
	/// The state.
	/// </value>
	public int state
	{
		get
		{
			return _state;
		}
		set
		{
			_state	= value;
		}
	}
}
