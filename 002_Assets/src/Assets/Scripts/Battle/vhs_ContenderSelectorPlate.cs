/*
 * Lays out a row of up to five job icons for a contender, centres the row by shifting its parent,
 * and fills the player name and school level labels, which stay hidden until set. initialization
 * must run first to find the parent and the labels.
 */
using UnityEngine;

public class vhs_ContenderSelectorPlate : MonoBehaviour {
    /// <summary>
    /// Extra gap between icons, indexed by icon count minus one; a row of one or five icons gets no
    /// gap.
    /// </summary>
    static float[] _BUTTON_INTERVAL = { 0, 30, 30, 30, 0 };
    private const float _BUTTON_SIZE = 106;

    public GameObject _prefabIcon = null;

    private GameObject _parent = null;
    private GameObject _goPlayerNameLabel = null;
    private GameObject _goSchoolLevelLabel = null;
    private GameObject[] _goJobIconList;

    public void initialization() {
        _parent = transform.Find("Parts_IconList").gameObject;
        _goPlayerNameLabel = transform.Find("Parts_Label/Label_PlayerName").gameObject;
        _goPlayerNameLabel.SetActive(false);
        _goSchoolLevelLabel = transform.Find("Parts_Label/Label_SchoolLevel").gameObject;
        _goSchoolLevelLabel.SetActive(false);
    }

    public void SetJobIcon(int[] jobList){
        var leftMostX = 0.0f;
        var iconCount = jobList.Length;
        _goJobIconList = new GameObject[iconCount];
        for (var i = 0; i < iconCount; i++) {
            _goJobIconList[i] = NGUITools.AddChild(_parent, _prefabIcon);
            NGUITools.SetLayer(_goJobIconList[i], _parent.layer);
            var pos = _goJobIconList[i].transform.localPosition;
            // With three icons the step is 106+30 = 136, which gives x offsets 0, 136 and 272.
            var newX = (_BUTTON_SIZE + _BUTTON_INTERVAL[iconCount - 1]) * i;
            _goJobIconList[i].transform.localPosition = new Vector3(pos.x + newX, pos.y, pos.z);
            var icon = _goJobIconList[i].GetComponent<vhs_IconImage>();
            icon.Initialize(vhs_IconImage.TYPE.JOB);
            icon.SetButtonDisabled();
            var jobData = vhs_DataPool.root.GetJobFromID(jobList[i]);
            if(jobData == null) { continue; }
            icon.SetImage(jobData.jobicon, 0);
            // Only icons whose job data was found move this right edge; with three found icons it
            // ends at 272+106 = 378.
            leftMostX = newX + _BUTTON_SIZE;
        }
        // (378-106)/2 = 136 moves the parent left by half the span, which centres the row; a
        // single icon gives 0.
        var groupOffset = (leftMostX - _BUTTON_SIZE) / 2;
        var parentPos = _parent.transform.localPosition;
        _parent.transform.localPosition = new Vector3(parentPos.x - groupOffset, parentPos.y, parentPos.z);
    }

    public void SetPlayerName(string name){
        var nameLabel = _goPlayerNameLabel.GetComponent<UILabel>();
        nameLabel.text = name;
        _goPlayerNameLabel.SetActive(true);
    }

    public void SetSchoolLevel(int level){
        var levelLabel = _goSchoolLevelLabel.GetComponent<UILabel>();
        var str = levelLabel.text;
        // The %LEVEL% token is replaced in the label's current text, so the label must still
        // contain the token when this runs.
        str = str.Replace("%LEVEL%", "" + level);
        levelLabel.text = str;
        _goSchoolLevelLabel.SetActive(true);
    }
}
