/*
 * Extends the icon widget with leader, win and lose markers, chosen by whether the icon belongs to
 * the player or the contender. Initialize caches and hides these extra children and then calls the
 * base Initialize for the shared ones. SetImage here hides the base method rather than overriding
 * it, so only calls made through a vhs_JobImage reference use the loader delegate from
 * DownloadManager.
 */
using UnityEngine;
using static VGDownloader;

public class vhs_JobImage : vhs_IconImage {

	//------------------------------------
	// プレイヤーチェンジ
	//------------------------------------
	public enum PLAYER_TYPE {
		PLAYER,
		CONTENDER
	};

	//------------------------------------
	// インスタンス
	//------------------------------------
	private GameObject _leaderP;
	private GameObject _leaderC;
	private GameObject _looseMask;

	private GameObject _fesWin;
	private GameObject _fesLose;


	private PLAYER_TYPE _playerType;

	//------------------------------------
	// 初期化
	//------------------------------------
	public override void Initialize(vhs_IconImage.TYPE type) {
		// Every Initialize resets the type to PLAYER, so SetPlayerType must be called after it.
		_playerType = PLAYER_TYPE.PLAYER;
		_leaderP				= transform.Find("LeaderP"				).gameObject;
		_leaderC				= transform.Find("LeaderC"				).gameObject;
		_looseMask				= transform.Find("Lose_Mask"			).gameObject;
		_fesWin					= transform.Find("Fes_Win"				).gameObject;
		_fesLose				= transform.Find("Fes_Lose"				).gameObject;
		_leaderP.SetActive(false);
		_leaderC.SetActive(false);
		_looseMask.SetActive(false);
		_fesWin		.SetActive(false);
		_fesLose	.SetActive(false);
		// The base call comes last; it resets _id to -1 and hides the shared children.
		base.Initialize( type );
	}

	public void SetPlayerType( PLAYER_TYPE type )
	{
		_playerType = type;
	}

	public void UpdateLeaderIcon( bool activity )
	{
		if( _playerType == PLAYER_TYPE.PLAYER )
		{
			_leaderP.SetActive(activity);
		}
		if( _playerType == PLAYER_TYPE.CONTENDER )
		{
			_leaderC.SetActive(activity);
		}
	}

	/// <summary>
	/// Contender icons have no win marker, so this call does nothing for them.
	/// </summary>
	public void UpdateWinIcon( bool activity )
	{
		if( _playerType == PLAYER_TYPE.PLAYER )
		{
			_fesWin.SetActive(activity);
		}
	}

	/// <summary>
	/// Both sides get the lose mask, but only the player also shows Fes_Lose.
	/// </summary>
	public void UpdateLoseIcon( bool activity )
	{
		if( _playerType == PLAYER_TYPE.PLAYER )
		{
			_looseMask.SetActive( activity );
			_fesLose.SetActive(activity);
		}
		if( _playerType == PLAYER_TYPE.CONTENDER )
		{
			_looseMask.SetActive( activity );
		}
	}

	//------------------------------------
	// 画像を持つアイテムを設定する
	//------------------------------------
	public void SetImage(int id, int waitframe = 0)
	{
		if( _id == id ) return;
		_id = id;
		_wait = waitframe;
		SetTexture();
	}
	private void SetTexture() {
		string texturePath = ICONPATH[ _type ] + _id;
		UITexture tex = _image.GetComponent<UITexture>();
		// Unlike the base class, the texture comes from the loader delegate with the extra
		// argument battle_image, and the image is then activated without any condition.
		tex.mainTexture = (Texture2D)DownloadManager.GetTextureLoader().Invoke(texturePath, "battle_image");
		_image.SetActive(true);
	}

}
