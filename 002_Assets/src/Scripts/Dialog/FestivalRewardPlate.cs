/*
 * Shows one reward row for the festival battle. initialization looks up and hides two backgrounds
 * and three sets of name, count, point icon and point number objects. The other methods rely on
 * those cached references, so initialization must run first. SetRewardType turns on at most one
 * background. UpdateRewards adds a feature icon for the first reward and fills the name and count
 * labels for up to three rewards.
 */
using UnityEngine;

/// <summary>
/// 決闘場(イベント対応版)報酬プレートUIコンポーネント.
/// </summary>
public class vhs_FestivalRewardPlate : MonoBehaviour
{	
	// ==============================================================================================
	// 定  数.
	// ==============================================================================================
	/// <summary>順位報酬タイプ.</summary>
	public const int _REWARD_TYPE_RANK = 0;

	/// <summary>勝点報酬タイプ.</summary>
	public const int _REWARD_TYPE_POINT = 1;

	/// <summary>特典アイテムインデックス.</summary>
	private const int _FEATURE_ITEM_INDEX = 0;

	/// <summary>報酬数最大数.</summary>
	private const int _REWARD_NUM_MAX = 3;


	// ==============================================================================================
	// プライベート変数.
	// ==============================================================================================
	private GameObject _goBackgroundRanking;			/// <summary>背景順位GO.</summary>
	private GameObject _goBackgroundVictoryPoint;		/// <summary>背景勝点GO.</summary>

	private GameObject[] _goListRewardName;				/// <summary>報酬名GO.</summary>
	private GameObject[] _goListRewardNum;				/// <summary>報酬数GO.</summary>
	private GameObject[] _goListPointIcon;				/// <summary>勝点アイコンGO.</summary>
	private GameObject[] _goListPointNum;				/// <summary>勝点数GO.</summary>

	public GameObject _prefabIcon;


	// ==============================================================================================
	// 初期化・更新処理.
	// ==============================================================================================
	/// <summary>
	/// 初期化.
	/// </summary>
	public void initialization()
	{
		_goBackgroundRanking = transform.Find("Parts_Window/Background_Ranking").gameObject;
		_goBackgroundRanking.SetActive(false);

		_goBackgroundVictoryPoint = transform.Find("Parts_Window/Background_VictoryPoint").gameObject;
		_goBackgroundVictoryPoint.SetActive(false);

		// All four arrays hold _REWARD_NUM_MAX entries. Their children are found by appending 0 to
		// 2 to fixed paths, so a missing child makes Transform.Find return null and the
		// .gameObject access throw.
		_goListRewardName = new GameObject[_REWARD_NUM_MAX];
		_goListRewardNum = new GameObject[_REWARD_NUM_MAX];
		_goListPointIcon = new GameObject[_REWARD_NUM_MAX];
		_goListPointNum = new GameObject[_REWARD_NUM_MAX];
		for (int i = 0; i < _REWARD_NUM_MAX; i++)
		{
			// 順位報酬名
			_goListRewardName[i] = transform.Find("Parts_Label/Label_RewardName" + i).gameObject;
			_goListRewardName[i].SetActive(false);

			// 順位報酬数
			_goListRewardNum[i] = transform.Find("Parts_Label/Label_RewardNum" + i).gameObject;
			_goListRewardNum[i].SetActive(false);

			// 勝点アイコン
			_goListPointIcon[i] = transform.Find("Parts_Icon/Texture_PointIcon" + i).gameObject;
			_goListPointIcon[i].SetActive(false);

			// 勝点
			_goListPointNum[i] = transform.Find("Parts_Numbers/Numbers_Reward" + i).gameObject;
			_goListPointNum[i].SetActive(false);
		}
	}


	/// <summary>
	/// 表示切り替え.
	/// </summary>
	/// <param name="type">切り替え先表示タイプ.</param>
	public void SetRewardType(int type)
	{
		// Both backgrounds are hidden first so that at most one stays visible. A type other than 0
		// or 1 leaves both hidden.
		_goBackgroundRanking.SetActive(false);
		_goBackgroundVictoryPoint.SetActive(false);

		switch (type)
		{
		case _REWARD_TYPE_RANK:
			_goBackgroundRanking.SetActive(true);
			break;
		case _REWARD_TYPE_POINT:
			_goBackgroundVictoryPoint.SetActive(true);
			break;
		default:
			break;
		}
	}

	
	/// <summary>
	/// 順位報酬を更新する.
	/// </summary>
	/// <param name="rewards">順位報酬一覧.</param>
	public void UpdateRewards(reward_t[] rewards)
	{
		// 報酬が存在しない
		if (rewards == null)
		{
			return;
		}
		if (rewards.Length == 0)
		{
			return;
		}

		// 特典報酬
		GameObject goItem = transform.Find("Parts_Item").gameObject;
		// Element 0 is the feature item. If its id is 0, or its master entry is missing, the
		// method returns before the loop, so no name or count label is shown either.
		int iconId = rewards[_FEATURE_ITEM_INDEX].item_id;
		// 特典報酬が存在しない時は場所も確保しない
		if (iconId == 0)
		{
			return;
		}

		// マスタから特典情報を取得
		var featureItemSd = vhs_DataPool.root.GetSDItemID(iconId);
		if (featureItemSd == null)
		{
			return;
		}

		// アイコン作成
		GameObject goIcon = NGUITools.AddChild(goItem, _prefabIcon);
		NGUITools.SetLayer(goIcon, goItem.layer);

		// アイコン設定
		vhs_IconImage icon = goIcon.GetComponent<vhs_IconImage>();
		icon.Initialize(vhs_IconImage.TYPE.ITEM);
		icon.SetImage(featureItemSd.itemicon, 0);


		// 報酬
		for (int i = 0; i < rewards.Length && i < _REWARD_NUM_MAX; i++)
		{
			// At most three rewards are shown. A reward with no master entry is skipped and its
			// slot stays hidden, so label slot i always belongs to rewards[i].
			staticdata.item itemSd = vhs_DataPool.root.GetSDItemID(rewards[i].item_id);
			if (itemSd == null)
			{
				continue;
			}
			GameObject goRewardName = _goListRewardName[i];
			GameObject goRewardNum =_goListRewardNum[i];
			goRewardName.SetActive(true);
			goRewardNum.SetActive(true);
			
			var rewardNameLabel = goRewardName.GetComponent<UILabel>();
			rewardNameLabel.text = itemSd.item_name;
			
			// The count text is the STRING_NUM_TIMES_J prefix followed by the count passed through
			// vhs_TextFunction.AddComma.
			string numStr = vhs_DataDialogCommon.STRING_NUM_TIMES_J
				+ vhs_TextFunction.AddComma(rewards[i].num);
			var rewardNumLabel = goRewardNum.GetComponent<UILabel>();
			rewardNumLabel.text = numStr;
		}
	}
}
