using UnityEngine;

public class vhs_ScreenPuzzleEvent : MonoBehaviour
{
	/////////////////////////////////////////////////
	//
	//		変数
	//
	/////////////////////////////////////////////////

	/// <summary>
	/// 必殺技を打てるCOMBO数
	/// </summary>
	private const int _COMBO_MIN = 2;

	/// <summary>
	/// プレイヤー位置
	/// </summary>
	private GameObject _positiongo = null;

	/// <summary>
	/// プレイヤー
	/// </summary>
	private vhs_EventPlayer _player = null;
	
	/// <summary>
	/// 暗転マスク
	/// </summary>
	public GameObject _screenMask = null;
	
	/// <summary>
	/// イニシャライズフラグ
	/// </summary>
	private bool _isInitialize = false;
	
	/// <summary>
	/// リスナー
	/// </summary>
	private System.Action<string> _listener;
	
	/// <summary>
	/// 今のCOMBO数を格納する
	/// </summary>
	private int _combonow = 0;
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="listener"></param>
	public void Initialize( System.Action<string> listener )
	{
		// 暗転用マスク
		_screenMask = this.transform.Find( "Camera/Anchor/Panel_Mask" ).gameObject;
		_screenMask.SetActive( false );
		
		_listener = listener;
		_combonow = 0;
		
		_positiongo = this.transform.Find( "CameraLwf/Anchor/Panel_Lwf/Lwf" ).gameObject;
		
		_player = new vhs_EventPlayer();
		_player.SetAvatarScale(0.5f);
		
		_player.Initialize( _positiongo, "cc30000", OnPlayerInitialize );
	}
	
	/// <summary>
	/// 初期化の戻り値処理
	/// </summary>
	/// <param name="result"></param>
	private void OnPlayerInitialize(string result)
	{
		_isInitialize = true;
		
		_listener( "FinishInitialize" );
	}

	/// <summary>
	/// コンボ数の更新
	/// </summary>
	/// <param name="combo"></param>
	public void UpdateCombo( int combo )
	{
		if( combo < _COMBO_MIN ) return;

		_combonow = combo;
		_player.SetCombo( _combonow );
	}
	
	/// <summary>
	/// 演出再生
	/// </summary>
	/// <param name="updateParams"></param>
	/// <param name="listener"></param>
	public void PlayEvent( int[] updateParams, System.Action<string> listener )
	{
		_listener = listener;
		_player.PlayCombo( _combonow, OnPlayFinish );
	}
	
	/// <summary>
	/// 演出後の処理
	/// </summary>
	/// <param name="result"></param>
	private void OnPlayFinish(string result)
	{
		_combonow = _COMBO_MIN;
		_listener( "OnPlayFinish" );
	}
	
	/// <summary>
	/// 結果演出の再生
	/// </summary>
	/// <param name="result"></param>
	public void PlayResult( int result )
	{
		string playid = string.Empty;
		switch( result )
		{
			case 0: //失敗
				playid = "_failed"; break;
			
			case 1: //成功
				playid = "_success"; break;
			
			default: //グレート成功
				playid = "_great"; break;
		}
		
		_player.Play( OnPlayResultFinish, playid );
	}
	
	/// <summary>
	/// 演出後の処理
	/// </summary>
	/// <param name="result"></param>
	private void OnPlayResultFinish(string result)
	{
		//リースは呼び出し側の責任
	}
	
	/// <summary>
	/// リリース
	/// </summary>
	public void Release()
	{
		if( _player != null )
		{
			_player.Release();
			_player = null;
		}
	}
}
