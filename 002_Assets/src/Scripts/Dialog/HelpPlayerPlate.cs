/*
 * Shows one row of the cheer list and names its cheer button after the row index. initialization
 * stores the index, adds a job icon on the parent's layer, and finds and hides every label, the
 * button and the accepted board; it must run before SetCheerData. SetCheerData stores the cheer_t
 * and calls the private setters to fill the job icon, name, victory points, previous rank and
 * school level. It then shows either the cheer button or the accepted board, depending on
 * is_accept.
 */
using UnityEngine;

/// <summary>
/// 決闘場(イベント対応版)応援一覧プレイヤーパーツ.
/// </summary>
public class vhs_HelpPlayerPlate : MonoBehaviour
{
	// ==============================================================================================
	// 変  数.
	// ==============================================================================================
	public const string _BUTTON_NAME = "Button_Cheer_";					/// <summary>応援ボタン名称.</summary>

	// ==============================================================================================
	// プライベート変数.
	// ==============================================================================================
	private int _buttonIndex;											/// <summary>インデックス番号.</summary>

	private GameObject _goPlayerNameLabel;								/// <summary>プレイヤー名GO.</summary>
	private GameObject _goPreviousRankLabel;							/// <summary>前回ランキングGO.</summary>
	private GameObject _goSchoolLevelLabel;								/// <summary>学校レベルGO.</summary>
	private GameObject _goVictoryPointLabel;							/// <summary>勝点GO.</summary>
	private GameObject _goJobIcon;										/// <summary>職業アイコンGO.</summary>
	private GameObject _goStileCheerBoard;								/// <summary>"応援受付済み"GO.</summary>
	private GameObject _goCheerButton;									/// <summary>応援ボタンGO.</summary>

	private cheer_t _cheerData;											/// <summary>プレイヤー情報.</summary>

	public GameObject _prefabIcon;


	// ==============================================================================================
	// 初期化.
	// ==============================================================================================
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="index">配置物のインデックス.</param>
	public void initialization(int index)
	{
		// The index is kept for SetCheerButton, which appends it to the button's name.
		_buttonIndex = index;

		// 職業アイコン
		GameObject jobIcon = transform.Find("Parts_Icon").gameObject;
		_goJobIcon = NGUITools.AddChild(jobIcon, _prefabIcon);
		// The icon is put on the same layer as Parts_Icon so that it renders with the rest of the
		// plate.
		NGUITools.SetLayer(_goJobIcon, jobIcon.layer);
		_goJobIcon.SetActive(false);

		// 応援ボタン
		_goCheerButton = transform.Find("Parts_Button/Button_Cheer").gameObject;
		_goCheerButton.SetActive(false);

		// プレイヤー名
		_goPlayerNameLabel = transform.Find("Parts_Label/Label_PlayerName").gameObject;
		_goPlayerNameLabel.SetActive(false);

		// 前回ランキング
		_goPreviousRankLabel = transform.Find("Parts_Label/Label_PreviousRank").gameObject;
		_goPreviousRankLabel.SetActive(false);

		// 学校レベル
		_goSchoolLevelLabel = transform.Find("Parts_Label/Label_SchoolLevel").gameObject;
		_goSchoolLevelLabel.SetActive(false);

		// 勝点
		_goVictoryPointLabel = transform.Find("Parts_Label/Label_VictoryPoint").gameObject;
		_goVictoryPointLabel.SetActive(false);

		// "応援受付済み"
		_goStileCheerBoard = transform.Find("Parts_Board/Board_StileCheer").gameObject;
		_goStileCheerBoard.SetActive(false);
	}


	/// <summary>
	/// 内部情報の更新.
	/// </summary>
	/// <param name="data">応援情報.</param>
	public void SetCheerData(cheer_t data)
	{
		// data must not be null, because every field is read directly.
		_cheerData = data;

		// 職業
		SetJobIcon(data.leader_job_id);
		
		// プレイヤー名
		SetPlayerName(data.name);

		// 勝利ポイント
		SetVictoryPoint(data.win_point);

		// 前回ランク
		SetPreviousRank(data.last_ranking);

		// 学校レベル
		SetSchoolLevel(data.school_level);

		// 「応援」ボタン表示・非表示
		SetCheerButton(data.is_accept);
	}


	/// <summary>
	/// 勤務先のアイコン設定.
	/// </summary>
	/// <param name="jobId">表示する職のID.</param>
	private void SetJobIcon(int jobId)
	{
		// The icon is shown and set up as a disabled job icon even if the job lookup fails; only
		// the image is then left unset.
		_goJobIcon.SetActive (true);
		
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
	private void SetPlayerName(string name)
	{
		var playerName = _goPlayerNameLabel.GetComponent<UILabel>();
		playerName.text = name;
		
		_goPlayerNameLabel.SetActive(true);
	}

	
	/// <summary>
	/// 勝利ポイントを表示する.
	/// </summary>
	/// <param name="point">勝利ポイント.</param>
	public void SetVictoryPoint(int point)
	{
		var victoryPoint = _goVictoryPointLabel.GetComponent<UILabel>();
		// The point is shown as plain digits, so 1500 becomes "1500".
		victoryPoint.text = "" + point;
		
		_goVictoryPointLabel.SetActive(true);
	}

	
	/// <summary>
	/// 前回順位を表示する.
	/// </summary>
	/// <param name="rank">前回順位.</param>
	private void SetPreviousRank(int rank)
	{
		// A previous rank of 0 shows as "-". Any other value shows as its digits, so 12 becomes
		// "12".
		string rankStr = rank == 0 ? "-" : "" + rank;
		
		var rankLabel = _goPreviousRankLabel.GetComponent<UILabel>();
		rankLabel.text = rankStr;
		
		_goPreviousRankLabel.SetActive(true);
	}

	
	/// <summary>
	/// 学校レベルを表示する.
	/// </summary>
	/// <param name="level">学校レベル.</param>
	private void SetSchoolLevel(int level)
	{
		var schoolLevel = _goSchoolLevelLabel.GetComponent<UILabel>();
		schoolLevel.text = "" + level;

		_goSchoolLevelLabel.SetActive(true);
	}
	
	
	/// <summary>
	/// 「応援」ボタンの表示設定.
	/// </summary>
	/// <param name="isAccept">受付状態.</param>
	private void SetCheerButton(int isAccept)
	{
		// An is_accept of 0 shows the cheer button and renames it with the two-digit index, so
		// index 3 gives "Button_Cheer_03" and each row's button gets its own name. Any other value
		// shows the accepted board instead.
		if (isAccept == 0)
		{
			_goCheerButton.SetActive(true);
			_goCheerButton.name = _BUTTON_NAME + _buttonIndex.ToString("D2");
			return;
		}
		// 受付済みの表示
		_goStileCheerBoard.SetActive(true);
	}
}
