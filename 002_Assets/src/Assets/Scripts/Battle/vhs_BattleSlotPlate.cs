/*
 * Drives one party-slot plate in the battle UI. initialization looks up its child parts by fixed
 * paths, creates the job icon from the prefab and hides every part, and later setter calls switch
 * single parts on. The plate shows either five parameter numbers or the job and name labels,
 * chosen by SetButtonType. Its background comes from the button type together with the leader and
 * bench flags, so SetLeader and SetBench have to be called before SetButtonType to affect it. The
 * compare type stored by SetCompareType also decides which parameter SetParam colours blue.
 * initialization must run before any other method, because every array and the job image are
 * created there.
 */
using UnityEngine;

public class vhs_BattleSlotPlate : MonoBehaviour {
    private const int _COMPARE_TYPE_RANDOM = -1;
    private const int _INDEX_COMPARE_LIST_RANDOM = 0;
    private const int _SLOT_NUM_MAX = 5;
    private const int _PARAM_NUM_MAX = 5;
    private const int _COMPARE_TYPE_MAX = 6;
    public const string _BUTTON_LABEL = "Button_Equip_";

    private const int _INDEX_BG_LIST_MEMBER = 0;
    private const int _INDEX_BG_LIST_LEADER = 1;
    private const int _INDEX_BG_LIST_BENCH = 2;
    private const int _INDEX_BG_LIST_MEMBER_TEXT = 3;
    private const int _INDEX_BG_LIST_LEADER_TEXT = 4;
    private const int _INDEX_BG_LIST_BENCH_TEXT = 5;
    private const int _INDEX_BG_LIST_MAX = 6;

    private const int _INDEX_LABEL_LIST_JOB = 0;
    private const int _INDEX_LABEL_LIST_NAME = 1;
    public const int _INDEX_LABEL_LIST_MAX = 2;

    public const int _BUTTON_TYPE_PARAM = 0;
    public const int _BUTTON_TYPE_JOB = 1;
    public const int _BUTTON_TYPE_MAX = 2;
    
    public const int _SLOT_TYPE_MEMBER = 0;
    public const int _SLOT_TYPE_LEADER = 1;
    public const int _SLOT_TYPE_BENCH = 2;
    public const int _SLOT_TYPE_MAX = 3;

    /// <summary>
    /// The order of these name arrays matters: index i of each array must match the index constants
    /// above. For example, _GO_NAME_BACKGROUND[_INDEX_BG_LIST_LEADER_TEXT] is Bg_Leader_Text, and
    /// index 0 of the compare list is the random icon.
    /// </summary>
    private string[] _GO_NAME_COMPARE_TYPE = new string[]{"Compare_Random", "Compare_1", "Compare_2", "Compare_3", "Compare_4", "Compare_5"};
    private string[] _GO_NAME_BACKGROUND = new string[]{"Bg_Member", "Bg_Leader", "Bg_Bench", "Bg_Member_Text", "Bg_Leader_Text", "Bg_Bench_Text"};
    private string[] _GO_NAME_LABEL = new string[]{"Label_Job", "Label_Name"};

    
    public GameObject _prefabJobIcon = null;
    private GameObject _goJobIcon = null;

    private GameObject[] _goBackground = null;
    private GameObject[] _goSlotNumList = null;
    private GameObject[] _goCompareTypeList = null;
    private GameObject[] _goParamNumberList = null;
    private GameObject[] _goLabelList = null;
    private vhs_Number[] _numParamList = null;
    private vhs_JobImage _jobImage = null;
    /// <summary>
    /// -1 means random, and 1 to 5 select a compared parameter; SetParam reuses the value to pick
    /// the highlighted number.
    /// </summary>
    private int _compareType = -1;
    private GameObject _goEquipButton = null;
    private int _buttonType = 0;
    private int _slotType = 0;
    private bool _isLeader = false;
    private bool _isBench = false;

    /*!< パーツ初期化
         @param none
         @return void
     */
    public void initialization() {
        // JobIconの作成
        var goParent = transform.Find("Parts_JobIcon").gameObject;
        // The icon is instantiated under Parts_JobIcon, and _jobImage is then used by the button,
        // leader, special and player-type setters.
        _goJobIcon = NGUITools.AddChild(goParent, _prefabJobIcon);
        _jobImage = _goJobIcon.GetComponent<vhs_JobImage>();
        _jobImage.Initialize(vhs_IconImage.TYPE.JOB);

        // 背景
        _goBackground = new GameObject[_GO_NAME_BACKGROUND.Length];
        for (int i = 0; i < _goBackground.Length; ++i) {
            _goBackground[i] = transform.Find("Parts_Window/" + _GO_NAME_BACKGROUND[i] ).gameObject;
            _goBackground[i].SetActive(false);
        }

        // Slot番号文字
        _goSlotNumList = new GameObject[_SLOT_NUM_MAX];
        for (int i = 0; i < _goSlotNumList.Length; ++i) {
            // Children are named from 1 (Num_1 to Num_5) while the array is zero-based, so
            // SetSlotNumber(0) shows Num_1.
            _goSlotNumList[i] = transform.Find("Parts_SlotNum/Num_" + (i+1)).gameObject;
            _goSlotNumList[i].SetActive(false);
        }

        // 比較Icon
        _goCompareTypeList = new GameObject[_GO_NAME_COMPARE_TYPE.Length];
        for (int i = 0; i < _goCompareTypeList.Length; ++i) {
            _goCompareTypeList[i] = transform.Find("Parts_CompareType/" + _GO_NAME_COMPARE_TYPE[i] ).gameObject;
            _goCompareTypeList[i].SetActive(false);
        }

        // パラメータ
        _goParamNumberList = new GameObject[_PARAM_NUM_MAX];
        _numParamList = new vhs_Number[_PARAM_NUM_MAX];
        for (int i = 0; i < _goParamNumberList.Length; ++i) {
            _goParamNumberList[i] = transform.Find("Parts_Numbers/Numbers_Param_"+ (i+1)).gameObject;
            _numParamList[i] = _goParamNumberList[i].GetComponent<vhs_Number>();
            _goParamNumberList[i].SetActive(false);
        }

        // ラベル
        _goLabelList = new GameObject[_INDEX_LABEL_LIST_MAX];
        for (int i = 0; i < _goLabelList.Length; ++i) {
            _goLabelList[i] = transform.Find("Parts_Label/" + _GO_NAME_LABEL[i]).gameObject;
            var label = _goLabelList[i].GetComponent<UILabel>();
            // Labels start empty until SetName fills them.
            label.text = string.Empty;
            _goLabelList[i].SetActive(false);
        }

        // 装備ボタン
        _goEquipButton = transform.Find("Parts_Button/Button_Equip").gameObject;
        _goEquipButton.SetActive(false);

        // 比較タイプ
        _compareType = _COMPARE_TYPE_RANDOM;

        // ボタンタイプ
        _buttonType = _BUTTON_TYPE_PARAM;

        // スロットタイプ
        _slotType = _SLOT_TYPE_MEMBER;
    }

    /*!< ボタンを有効にする
         @param isEnabled 
         @return void
     */
    public void SetButtonEnabled(bool isEnabled) {
        // Enabling or disabling switches the plate's UIButton and the job image's own button and
        // cursor together.
        GetComponent<UIButton>().isEnabled = isEnabled;
        _jobImage.SetButtonEnabled(isEnabled);
        _jobImage.SetCursorEnabled(isEnabled);
    }

    /*!< スロット番号を設定
         @param num 
         @return void
     */
    public void SetSlotNumber(int num) {
        for (int i = 0; i < _goSlotNumList.Length; ++i) {
            _goSlotNumList[i].SetActive(false);
        }

        // num is a zero-based index from 0 to 4; every number is hidden first, so only one stays
        // visible.
        _goSlotNumList[num].SetActive(true);
    }

    /*!< 比較タイプ
         @param type
         @return void
     */
    public void SetCompareType(int type) {
        _compareType = type;
        for (int i = 0; i < _goCompareTypeList.Length; ++i) {
            _goCompareTypeList[i].SetActive(false);
        }

        // Random (-1) maps to list index 0, and any other type is used as the index directly, so
        // type 3 shows Compare_3 at index 3.
        if (_compareType == _COMPARE_TYPE_RANDOM ) {
            _goCompareTypeList[_INDEX_COMPARE_LIST_RANDOM].SetActive(true);
        }
        else {
            _goCompareTypeList[_compareType].SetActive(true);
        }
    }

    /*!< ジョブ画像を設定
         @param graID
         @return void
     */
    public void SetJobIcon(int graId) {
        _jobImage.SetImage(graId, 0);
    }

    /*!< 特別版アイコンの表示
         @param isEnabled
         @return void
     */
    public void SetSpecialIcon(bool isEnabled) {
        _jobImage.SetSpecial(isEnabled);
    }

    /*!< プレイヤータイプの設定
         @param type
         @return void
     */
    public void SetPlayerType(vhs_JobImage.PLAYER_TYPE type) {
        _jobImage.SetPlayerType(type);
    }

    /*!< リーダーの指定
         @param isLeader
         @return void
     */
    public void SetLeader(bool isLeader) {
        _isLeader = isLeader;
        _jobImage.UpdateLeaderIcon(_isLeader);
    }

    /*!< ベンチ要員の指定
         @param isBench
         @return void
     */
    public void SetBench(bool isBench) {
        _isBench = isBench;
    }

    /*!< 装備ボタンの有効
         @param num
         @return void
     */
    public void SetEquipButton(int num) {
        // The number is written with two digits into the object name, for example 7 gives
        // Button_Equip_07.
        _goEquipButton.name = _BUTTON_LABEL + num.ToString("D2");
        _goEquipButton.SetActive(true);
    }

    /*!< パラメータ設定
         @param paramlist
         @return void
     */
    public void SetParam(string[] paramlist) {
        // The loop runs over the given strings, so paramlist must hold at most five entries, one
        // per number part.
        for (int i = 0; i < paramlist.Length; ++i) {
            var numColor = vhs_Number.NumberColor.BASECOLOR;
            // Compare types count from 1 while parameters count from 0, so compare type 3 colours
            // paramlist[2] blue; random (-1) gives -2 and matches no index.
            if (i == (_compareType-1)) {
                numColor = vhs_Number.NumberColor.BLUE;
            }
            var num = _numParamList[i].GetComponent<vhs_Number>();
            num.UpdateNumber(paramlist[i], numColor);
        }
    }

    /*!< 名前設定
         @param nameList
         @return void
     */
    public void SetName(string[] nameList) {
        // nameList[0] goes to the job label and nameList[1] to the name label, so nameList needs
        // at least two entries.
        for (int i = 0; i < _goLabelList.Length; ++i) {
            var label = _goLabelList[i].GetComponent<UILabel>();
            label.text = nameList[i];
        }
    }

    /*!< ボタンタイプの設定
         @param type
         @return void
     */
    public void SetButtonType(int type) {
        for (int i = 0; i < _goBackground.Length; ++i) {
            _goBackground[i].SetActive(false);
        }

        _buttonType = type;
        // The slot type is rebuilt from the flags on each call; leader is checked last, so a plate
        // flagged as both leader and bench gets the leader background.
        _slotType = _SLOT_TYPE_MEMBER;

        if (_isBench) _slotType = _SLOT_TYPE_BENCH;
        if (_isLeader) _slotType = _SLOT_TYPE_LEADER;

        // Background index = button type * 3 + slot type, which follows the layout of
        // _GO_NAME_BACKGROUND: a job button (1) on a leader (1) gives 1*3+1 = 4, Bg_Leader_Text.
        int graIndex = (_buttonType * _SLOT_TYPE_MAX) + _slotType;
        _goBackground[graIndex].SetActive(true);

        // Param mode shows the number parts and hides the labels, and job mode does the opposite.
        switch (_buttonType) {
            case _BUTTON_TYPE_PARAM:
                for (int j = 0; j < _goParamNumberList.Length; ++j) {
                    _goParamNumberList[j].SetActive(true);
                }

                for (int j = 0; j < _goLabelList.Length; ++j) {
                    _goLabelList[j].SetActive(false);
                }
                break;

            case _BUTTON_TYPE_JOB:
                for (int j = 0; j < _goParamNumberList.Length; ++j) {
                    _goParamNumberList[j].SetActive(false);
                }

                for (int j = 0; j < _goLabelList.Length; ++j) {
                    _goLabelList[j].SetActive(true);
                }
                break;
        }


    }
}
