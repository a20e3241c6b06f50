/*
 * Holds app-wide session state in one shared static instance, root: refresh flags, last-shown
 * values, an option-settings snapshot used to detect changes, and saved scroll positions per
 * screen. SetOptionSettingFromServer fills _option from local audio levels and the server's push
 * flags, then copies it into the public _option_check. JudgeConnectServer compares the two arrays
 * entry by entry. BackupScrollPosition stores a panel's current offset and clip range under a
 * screen id, replacing any earlier entry. UpdateScrollPosition puts that saved state back onto a
 * panel, and ReleaseScrollPosition drops it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One screen's saved scroll state: the panel's local position and its UIPanel clip range.
/// </summary>
public class ScrollPosition{
    public vhs_ScreenController.SCREEN_ID _screenid;
    public Vector3 _localPosition;
    public Vector4 _clipRange;
    public ScrollPosition( vhs_ScreenController.SCREEN_ID screenid, Vector3 localPosition, Vector4 clipRange){
        _screenid = screenid;
        _localPosition = localPosition;
        _clipRange = clipRange;
    }
}

public class vhs_DataCommon
{
    public bool isLoginMobage = false;	//モバゲーからログインしたか
    public bool isDownload = false;
    public bool isAppReview = false;	//AppReviewログイン
    public bool updateSelectCharacter = true;
    public int  makingmusumeid = 1;
    public bool updateMission = true;
    public bool updateFriend = true;
    public int lastloginBonus = -1;
    public int lastSendMessage = -1;
    public int lastdate = -1;				//最後に表示していた西暦日付
    public int lastbattlestatus = -1;		//最後に表示していたバトルステータス
    public int lastschoollevel = -1;
    public bool updateCollection = true;
    public int equiptype = 1;
    public bool updateLoginBonus = false;

    public int[] helpRange = new int[2];
    public string helpTitle;

    public bool popupInformation = false;
    public bool stressCheck = false;
    public int stressCheckRate = 0;
    public bool stressDown = false;
    public int campaignId = 0;

    public staticdata.equip[] gatya_item = new staticdata.equip[10];

    public bool viewOpenBazaar = false;
    public int totalPointValue = 0;
    public int totalCoinValue = 0;

    /// <summary>
    /// Slot order is BGM, SE, voice, then four push flags; _option stays private as the baseline,
    /// while _option_check is public so callers can change it.
    /// </summary>
    private int[] _option = new int[7];
    public int[] _option_check = new int[7];

    public List<string> _selectitem = null;

    public static readonly vhs_DataCommon root = new vhs_DataCommon();

    public List<ScrollPosition> scrollposition = new List<ScrollPosition>();

    public vhs_DataCommon()
    {
    }

    public void SetOptionSettingFromServer()
    {
        _option[0] = vhs_LocalData.root.GetBGM();
        _option[1] = vhs_LocalData.root.GetSE();
        _option[2] = vhs_LocalData.root.GetVoice();
        _option[3] = DATAPOOL.root.userdata.options_push_ap;
        _option[4] = DATAPOOL.root.userdata.options_push_cheer;
        _option[5] = DATAPOOL.root.userdata.options_push_info;
        _option[6] = DATAPOOL.root.userdata.options_push_return;

        // Both arrays start out equal, so JudgeConnectServer returns true until some entry of
        // _option_check is changed.
        for (int i = 0; i < _option.Length; i++)
        {
            _option_check[i] = _option[i];
        }
    }

    /// <summary>
    /// Returns false at the first slot that differs; for example, if _option_check[3] goes from 1
    /// to 0, the result is false.
    /// </summary>
    public bool JudgeConnectServer()
    {
        for (int i = 0; i < _option.Length; i++)
        {
            if (_option_check[i] != _option[i])
            {
                return false;
            }
        }
        return true;
    }

    public void UpdateScrollPosition(vhs_ScreenController.SCREEN_ID screenid, GameObject panel){
        ScrollPosition sdata = this.GetScrollPosition(screenid);
        // A screen with no saved entry leaves the panel as it is.
        if(sdata == null){
            return;
        }

        // The panel must carry a UIPanel, because GetComponent is dereferenced directly.
        panel.transform.localPosition = sdata._localPosition;
        panel.GetComponent<UIPanel>().clipRange = sdata._clipRange;
    }

    public void BackupScrollPosition(vhs_ScreenController.SCREEN_ID screenid, GameObject panel){

        // Releasing the old entry first keeps at most one entry per screen, as long as entries are
        // added only through this method.
        this.ReleaseScrollPosition(screenid);
        ScrollPosition sdata = new ScrollPosition(screenid, panel.transform.localPosition, panel.GetComponent<UIPanel>().clipRange);
        scrollposition.Add(sdata);
    }

    public void ReleaseScrollPosition(vhs_ScreenController.SCREEN_ID screenid){

        int length = scrollposition.Count;
        for(int i=0; i<length; i++){
            if(scrollposition[i]._screenid != screenid){
                continue;
            }
            // The break stops the loop right after RemoveAt, so the shifted indices are never read
            // and only the first match is removed.
            scrollposition.RemoveAt(i);
            break;
        }
    }

    /// <summary>
    /// Linear search that returns the first entry for the screen, or null.
    /// </summary>
    private ScrollPosition GetScrollPosition(vhs_ScreenController.SCREEN_ID screenid){

        int length = scrollposition.Count;
        for(int i=0; i<length; i++){
            if(scrollposition[i]._screenid != screenid){
                continue;
            }
            return scrollposition[i];
        }

        return null;
    }
}
