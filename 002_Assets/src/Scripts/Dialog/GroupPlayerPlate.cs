/*
 * Displays one participant's plate: background, school-level sprite, name, school level and job
 * icon. initialization adds the job icon from _prefabIcon, finds and hides every part, and sets
 * the type to rival; it must run before any setter. SetPlayerType records _playerType and shows
 * the matching background and school-level sprite. The label setters then use _playerType to pick
 * an NGUI colour tag from their two-entry tables, so the type set beforehand decides the label
 * colours.
 */
using UnityEngine;

/// <summary>
/// 決闘場(イベント対応版)プレイヤー情報プレートUIコンポーネント.
/// </summary>
public class vhs_GroupPlayerPlate : MonoBehaviour
{	
	// ==============================================================================================
	// 定  数.
	// ==============================================================================================
	/// <summary>プレイヤータイプ：プレイヤー.</summary>
	public const int _PLAYER_TYPE_PLAYER = 0;

	/// <summary>プレイヤータイプ：ライバル.</summary>
	public const int _PLAYER_TYPE_RIVAL = 1;

	/// <summary>ラベルカラー：プレイヤー名.</summary>
	private string[] _LABEL_COLOR_PLAYER_NAME =
	{
		"[bde6f9]",
		"[fff1dd]"
	};

	/// <summary>ラベルカラー：学校レベル.</summary>
	private string[] _LABEL_COLOR_SCHOOL_LEVEL =
	{
		"[bde6f9]",
		"[fff1dd]"
	};

	/// <summary>ラベルカラー：むすめ名.</summary>
	private string[] _LABEL_COLOR_MUSUME_NAME =
	{
		"[005982]",
		"[5a4023]"
	};

	/// <summary>背景スプライト：プレイヤータイプ.</summary>
	private string[] _SPRITE_NAME_BACKGROUND =
	{
		"Background_Player",
		"Background_Rival"
	};

	/// <summary>学校レベルスプライト：プレイヤータイプ.</summary>
	private string[] _SPRITE_NAME_SCHOOL_LEVEL =
	{
		"Sprite_PlayerSchoolLv",
		"Sprite_RivalSchoolLv"
	};

	// ==============================================================================================
	// プライベート変数.
	// ==============================================================================================
	private int _playerType;											/// <summary>プレイヤータイプ.</summary>

	private GameObject[] _goBackground;									/// <summary>背景GO.</summary>
	private GameObject[] _goSchoolLevel;								/// <summary>学校レベルGO.</summary>

	private GameObject _goPlayerNameLabel;								/// <summary>プレイヤー名GO.</summary>
	private GameObject _goMusumeNameLabel;								/// <summary>むすめ名GO.</summary>
	private GameObject _goSchoolLevelLabel;								/// <summary>学校レベルGO.</summary>
	private GameObject _goJobIcon;										/// <summary>職業アイコンGO.</summary>

	public GameObject _prefabIcon;


	// ==============================================================================================
	// 初期化・更新処理.
	// ==============================================================================================
	/// <summary>
	/// 初期化.
	/// </summary>
	public void initialization()
	{
		// Defaulting to rival (index 1) keeps the colour tables in range even if SetPlayerType is
		// never called.
		_playerType = _PLAYER_TYPE_RIVAL;

		// 職業アイコン
		GameObject jobIcon = transform.Find("Parts_Icon").gameObject;
		// Each initialization call adds another icon child under Parts_Icon.
		_goJobIcon = NGUITools.AddChild(jobIcon, _prefabIcon);
		_goJobIcon.SetActive(false);

		// 背景
		_goBackground = new GameObject[_SPRITE_NAME_BACKGROUND.Length];
		for (int i = 0; i < _goBackground.Length; i++)
		{
			_goBackground[i] = transform.Find ("Parts_Window/" + _SPRITE_NAME_BACKGROUND[i]).gameObject;
			_goBackground[i].SetActive(false);
		}

		// 学校レベル
		_goSchoolLevel = new GameObject[_SPRITE_NAME_SCHOOL_LEVEL.Length];
		for (int i = 0; i < _goSchoolLevel.Length; i++)
		{
			_goSchoolLevel[i] = transform.Find("Parts_Window/" + _SPRITE_NAME_SCHOOL_LEVEL[i]).gameObject;
			_goSchoolLevel[i].SetActive(false);
		}

		// プレイヤー名
		_goPlayerNameLabel = transform.Find("Parts_Label/Label_PlayerName").gameObject;
		_goPlayerNameLabel.SetActive(false);

		// むすめ名（未使用）
		_goMusumeNameLabel = transform.Find("Parts_Label/Label_MusumeName").gameObject;
		_goMusumeNameLabel.SetActive(false);

		// 学校レベル
		_goSchoolLevelLabel = transform.Find("Parts_Label/Label_SchoolLevel").gameObject;
		_goSchoolLevelLabel.SetActive(false);
	}


	/// <summary>
	/// 表示プレイヤータイプ設定.
	/// </summary>
	/// <param name="type">表示タイプ.</param>
	public void SetPlayerType(int type)
	{
		// プレイヤータイプを変更
		_playerType = type;

		// 一旦全ての表示をOFFにする
		for (int i = 0; i < _goBackground.Length; i++)
		{
			_goBackground[i].SetActive(false);
		}
		for (int i = 0; i < _goSchoolLevel.Length; i++)
		{
			_goSchoolLevel[i].SetActive(false);
		}

		// タイプに合わせて、ONに
		_goBackground[_playerType].SetActive(true);
		_goSchoolLevel[_playerType].SetActive(true);
	}

	
	/// <summary>
	/// 勤務先のアイコン設定.
	/// </summary>
	/// <param name="jobId">表示する職のID.</param>
	public void SetJobIcon(int jobId)
	{
		// The icon is shown and set up as a disabled job icon even when the job lookup fails; only
		// the image is skipped.
		_goJobIcon.SetActive(true);

		vhs_IconImage icon = _goJobIcon.GetComponent<vhs_IconImage>();
		icon.Initialize(vhs_IconImage.TYPE.JOB);
		icon.SetButtonDisabled();

		staticdata.job job = vhs_DataPool.root.GetJobFromID(jobId);
		if (job == null)
		{
			return;
		}
		
		icon.SetImage(job.jobicon, 0);
	}

	
	/// <summary>
	/// プレイヤー名を表示する.
	/// </summary>
	/// <param name="name">プレイヤー名.</param>
	public void SetPlayerName(string name)
	{
		UILabel playerName = _goPlayerNameLabel.GetComponent<UILabel>();
		// The colour tag is put in front of the name, so the name "abc" on a rival plate becomes
		// "[fff1dd]abc".
		playerName.text = _LABEL_COLOR_PLAYER_NAME[_playerType] + name;
		
		_goPlayerNameLabel.SetActive(true);
	}
	// むすめ名（未使用）
	public void SetMusumeName(string name)
	{
		UILabel musumeName = _goMusumeNameLabel.GetComponent<UILabel>();
		musumeName.text = _LABEL_COLOR_MUSUME_NAME[_playerType] + name;
		
		_goMusumeNameLabel.SetActive(true);
	}

	
	/// <summary>
	/// 学校レベルを表示する.
	/// </summary>
	/// <param name="level">学校レベル.</param>
	public void SetSchoolLevel(int level)
	{
		var schoolLevel = _goSchoolLevelLabel.GetComponent<UILabel>();
		// On a player plate at level 5, the text becomes "[bde6f9]5".
		schoolLevel.text = _LABEL_COLOR_SCHOOL_LEVEL[_playerType] + level;
		
		_goSchoolLevelLabel.SetActive(true);
	}
}
