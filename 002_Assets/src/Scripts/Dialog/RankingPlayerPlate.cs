/*
 * Shows one ranking row: background, job icon, name, win points, rank and a friend-invite control.
 * initialization sets the type to rival, adds the job icon, and finds and hides every part; it
 * must run before the setters. SetPlayerType records _playerType and shows its background.
 * _playerType then picks the name and win-point colour tags and the rank icon colour, and decides
 * whether SetFriendStatus shows anything. SetRankIcon chooses one of three rank displays according
 * to how large the rank is.
 */
using UnityEngine;

/// <summary>
/// 決闘場(イベント対応版)プレイヤー情報プレートUIコンポーネント.
/// </summary>
public class vhs_RankingPlayerPlate : MonoBehaviour
{	
	// ==============================================================================================
	// 定  数.
	// ==============================================================================================
	/// <summary>プレイヤータイプ：プレイヤー.</summary>
	public const int _PLAYER_TYPE_PLAYER = 0;

	/// <summary>プレイヤータイプ：ライバル.</summary>
	public const int _PLAYER_TYPE_RIVAL = 1;

	/// <summary>ボタン名称.</summary>
	public const string _BUTTON_NAME = "Button_FriendInvite_";

	/// <summary>ラベルカラー：プレイヤー名.</summary>
	private string[] _LABEL_COLOR_PLAYER_NAME =
	{
		"[bde6f9]",
		"[fff1dd]"
	};

	/// <summary>ラベルカラー：勝ポイント.</summary>
	private string[] _LABEL_COLOR_WIN_POINT =
	{
		"[005982]",
		"[5a4023]"
	};

	/// <summary>背景スプライト：プレイヤータイプ.</summary>
	private string[] _SPRITE_NAME_BACKGROUND =
	{
		"Background_M",
		"Background_O"
	};

	/// <summary>ランクスプライト：プレイヤータイプ.</summary>
	private string[] _RANK_ICON_COLOR =
	{
		"blue",
		"brown"
	};

	/// <summary>数字カラー.</summary>
	private vhs_Number.NumberColor[] _NUMBER_COLOR =
	{
		vhs_Number.NumberColor.DARK_BLUE,
		vhs_Number.NumberColor.DARK_BROWN
	};

	// ==============================================================================================
	// プライベート変数.
	// ==============================================================================================
	private int _playerType;											/// <summary>プレイヤータイプ.</summary>

	private GameObject[] _goBackground;									/// <summary>背景GO.</summary>

	private GameObject _goPlayerNameLabel;								/// <summary>プレイヤー名GO.</summary>
	private GameObject _goFriendRegisteredlLabel;						/// <summary>"フレンド申請済み"GO.</summary>
	private GameObject _goFriendInviteButton;							/// <summary>招待ボタンGO.</summary>

	private GameObject _goJobIcon;										/// <summary>職業アイコンGO.</summary>
	private GameObject _goRankIcon;										/// <summary>ランクアイコンGO.</summary>
	private GameObject _goRankNumber;									/// <summary>ランク数値GO.</summary>
	private GameObject _goRank100Number;								/// <summary>ランク数値(百)GO.</summary>
	private GameObject _goWinPointNumbers;								/// <summary>勝ポイント数値GO.</summary>

	public GameObject _prefabIcon;

	
	// ==============================================================================================
	// 初期化・更新処理.
	// ==============================================================================================
	/// <summary>
	/// 初期化.
	/// </summary>
	public void initialization()
	{
		// Defaulting to rival (index 1) keeps the table lookups in range if SetPlayerType is never
		// called.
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

		// ランクアイコン
		_goRankIcon = transform.Find("Parts_Window/Rank_Icon").gameObject;
		_goRankIcon.SetActive(false);

		// ランク数値
		_goRankNumber = transform.Find("Parts_Numbers/Numbers_Rank").gameObject;
		_goRankNumber.SetActive(false);

		// ランク数値(百)
		_goRank100Number = transform.Find("Parts_Numbers/Numbers_Rank100").gameObject;
		_goRank100Number.SetActive(false);

		// プレイヤー名
		_goPlayerNameLabel = transform.Find("Parts_Label/Label_PlayerName").gameObject;
		_goPlayerNameLabel.SetActive(false);

		// 勝ポイント数値
		_goWinPointNumbers = transform.Find("Parts_Label/Label_Point").gameObject;
		_goWinPointNumbers.SetActive(false);

		// "フレンド申請済み"
		_goFriendRegisteredlLabel = transform.Find("Parts_Label/Label_FriendRegistered").gameObject;
		_goFriendRegisteredlLabel.SetActive(false);

		// 招待ボタン
		_goFriendInviteButton = transform.Find("Parts_Button/Button_FriendInvite").gameObject;
		_goFriendInviteButton.SetActive(false);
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

		// タイプに合わせて、ONに
		_goBackground[_playerType].SetActive(true);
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
		// On a player plate, the name "abc" becomes "[bde6f9]abc".
		playerName.text = _LABEL_COLOR_PLAYER_NAME[_playerType] + name;
		
		_goPlayerNameLabel.SetActive(true);
	}

	
	/// <summary>
	/// 勝ポイントを表示する.
	/// </summary>
	/// <param name="point">勝利ポイント.</param>
	public void SetWinPoint(int point)
	{
		UILabel winPoint = _goWinPointNumbers.GetComponent<UILabel>();
		// On a player plate, 12345 becomes "[005982]" followed by AddComma(12345) and then "Pt".
		winPoint.text = _LABEL_COLOR_WIN_POINT[_playerType] + vhs_TextFunction.AddComma(point) + "Pt";

		_goWinPointNumbers.SetActive(true);
	}
	
	
	/// <summary>
	/// ランクの表示.
	/// </summary>
	/// <param name="rank">ランク数値.</param>
	public void SetRankIcon(int rank)
	{
		// ランクは三桁以上も表示する
		string strNum = rank.ToString();
		
		// Ranks of 100 and above use the Numbers_Rank100 object with the full digit string, so
		// three or more digits fit.
		if (100 <= rank)
		{
			_goRank100Number.SetActive(true);
			// Both number objects use BASECOLOR rather than a colour chosen by _playerType.
			vhs_Number num = _goRank100Number.GetComponent<vhs_Number>();
			// 今回はイベントカラーで表示する
			num.UpdateNumber(strNum, vhs_Number.NumberColor.BASECOLOR);

			return;
		}

		// Ranks 11 to 99 use Numbers_Rank. Rank 10 is not greater than 10, so it falls through to
		// the icon.
		if (10 < rank)
		{
			_goRankNumber.SetActive(true);
			vhs_Number num = _goRankNumber.GetComponent<vhs_Number>();
			// 今回はイベントカラーで表示する
			num.UpdateNumber(strNum, vhs_Number.NumberColor.BASECOLOR);

			return;
		}

		// ランク(アイコン)
		_goRankIcon.SetActive(true);
		
		// Ranks up to 10 load an icon texture named from the two-digit rank and the type's colour.
		// Rank 7 on a rival plate gives "num_60100_07_brown", and rank 10 on a player plate gives
		// "num_60100_10_blue".
		strNum = strNum.PadLeft(2, '0');
		string color = _RANK_ICON_COLOR[_playerType];
		string iconName = "num_60100_" + strNum + "_" + color;
		UITexture numberIcon = _goRankIcon.GetComponent<UITexture>();
		// The texture comes from the download manager's loader, with "num_image" as the second
		// argument.
		numberIcon.mainTexture = VGDownloader.DownloadManager.GetTextureLoader()(iconName, "num_image");
	}

	
	/// <summary>
	/// 招待ボタンの表示.
	/// </summary>
	/// <param name="status">フレンドステータス</param>
	/// <param name="index">インデックス番号.</param>
	public void SetFriendStatus(int status, int index)
	{
		// The player's own row never shows the invite button or the registered label.
		if (_playerType == _PLAYER_TYPE_PLAYER)
		{
			return;
		}

		// 招待ボタン
		if (status == 0)
		{
			// Status 0 shows the invite button renamed with the two-digit index, so index 4 gives
			// "Button_FriendInvite_04". Any other status shows the friend-registered label.
			_goFriendInviteButton.SetActive(true);
			_goFriendInviteButton.name = _BUTTON_NAME + index.ToString("D2");
			return;
		}

		// "フレンド申請済み"
		_goFriendRegisteredlLabel.SetActive(true);
	}
}
