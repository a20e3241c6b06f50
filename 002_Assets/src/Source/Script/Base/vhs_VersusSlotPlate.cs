/*
 * Plate for one versus slot, showing a job icon for each of the player and contender and one
 * compare-type marker. initialization must run first, since it creates the two icons and finds the
 * six markers, all hidden. The setters then switch on only what is needed, and SetBattleResult
 * adds win and lose icons.
 */
#define jp
using LitJson;

using UnityEngine;
using Mobage;

/*スクリプトの開始*/
public class vhs_VersusSlotPlate : MonoBehaviour 
{
	//共通データ
	private const int _COMPARE_TYPE_RANDOM = -1;
	/// <summary>
	/// Index of the Compare_Random marker, the same slot that type -1 maps to.
	/// </summary>
	private const int _INDEX_COMPARE_LIST_RANDOM = 0;
	private const int _COMPARE_TYPE_MAX = 6;
	private string[] _GO_NAME_COMPARE_TYPE = {
	"Compare_Random",
	"Compare_1",
	"Compare_2",
	"Compare_3",
	"Compare_4",
	"Compare_5"
	};
	
	/// <summary>
	/// Index into the icon arrays and the side codes used by SetBattleResult.
	/// </summary>
	public const int _PLAYER_TYPE_PLAYER 	= 0;
	public const int _PLAYER_TYPE_CONTENDER = 1;
	private const int _PLAYER_TYPE_MAX = 2;
	
	private string[] _GO_NAME_JOB_ICON_BASE =
	{
		"Parts_PlayerJobIcon",
		"Parts_ContenderJobIcon"
	};
	
	//各種オブジェクト
	private GameObject[] _goCompareTypeList;	//比較結果、サムネイル
	
	private GameObject[] _goJobIcon;
	private vhs_JobImage[] _jobImage;
	
	//初期化時に指定
	public GameObject _prefabJobIcon; //ジョブのUIプレハブ
	
	public vhs_VersusSlotPlate()
    {
	}
	
	public void initialization()
	{
		//アイコンの作成
		_goJobIcon = new GameObject[_PLAYER_TYPE_MAX];
		_jobImage = new vhs_JobImage[_PLAYER_TYPE_MAX];
		
		for(int i=0; i<_goJobIcon.Length; i++)
		{
			// Each icon goes under its own parent object, found by the name at the same index.
			GameObject go = transform.Find(_GO_NAME_JOB_ICON_BASE[i]).gameObject;
			
			_goJobIcon[i] = NGUITools.AddChild(go, _prefabJobIcon);
			NGUITools.SetLayer(_goJobIcon[i], go.layer);
			_jobImage[i] = _goJobIcon[i].GetComponent<vhs_JobImage>();
			_jobImage[i].Initialize(vhs_IconImage.TYPE.JOB);
			_jobImage[i].SetButtonDisabled();
			_goJobIcon[i].SetActive(false);
		}
		
		//比較結果の作成
		_goCompareTypeList = new GameObject[_COMPARE_TYPE_MAX];
		for(int i=0; i<_goCompareTypeList.Length; i++)
		{
			_goCompareTypeList[i] = transform.Find("Parts_CompareType/"+_GO_NAME_COMPARE_TYPE[i]).gameObject;
			_goCompareTypeList[i].SetActive(false);
		}
	}
	
	//比較種別の設定
	public void SetCompareType(int type)
	{
		for(int i=0; i<_goCompareTypeList.Length; i++)
		{
			_goCompareTypeList[i].SetActive(false);
		}
		// -1 and 0 both show Compare_Random; type n from 1 to 5 shows Compare_n.
		if(type == _COMPARE_TYPE_RANDOM){
			_goCompareTypeList[0].SetActive(true);
		}else{
			_goCompareTypeList[type].SetActive(true);
		}
	}
	
	//新規ジョブの設定(対戦勝敗が未確定のもの)
	public void SetJobIcon(int playerType, int jobId, bool isLeader, bool isSpecial)
	{
		staticdata.job data = vhs_DataPool.root.GetJobFromID(jobId);
		
		// The job comes from the job table by ID, and its form_gra image is shown.
		_jobImage[playerType].SetImage(data.form_gra,0);
		
		vhs_JobImage.PLAYER_TYPE jobType = vhs_JobImage.PLAYER_TYPE.PLAYER;
		if(playerType == _PLAYER_TYPE_CONTENDER){
			jobType = vhs_JobImage.PLAYER_TYPE.CONTENDER;
		}
		
		_jobImage[playerType].SetPlayerType(jobType);
		_jobImage[playerType].UpdateLeaderIcon(isLeader);
		_jobImage[playerType].SetSpecial(isSpecial);
		
		_goJobIcon[playerType].SetActive(true);
	}

	public void SetBattleResult(int result)
	{
		// result names the side that gets the lose icon: 0 marks the player lost and the contender
		// won, 1 the reverse, and any other value changes nothing.
		if(result == _PLAYER_TYPE_PLAYER){
			_jobImage[_PLAYER_TYPE_PLAYER].UpdateLoseIcon(true);
			_jobImage[_PLAYER_TYPE_CONTENDER].UpdateWinIcon(true);
		}
		if(result == _PLAYER_TYPE_CONTENDER){
			_jobImage[_PLAYER_TYPE_PLAYER].UpdateWinIcon(true);
			_jobImage[_PLAYER_TYPE_CONTENDER].UpdateLoseIcon(true);
		}
	}
	
}
/*スクリプトの終わり*/
