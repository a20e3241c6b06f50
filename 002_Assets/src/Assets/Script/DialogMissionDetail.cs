/*
 * Shows the detail dialog for the mission held in vhs_DataMission.root and handles its buttons.
 * CreateScreen reads that mission's title, text, state and first reward type. From these it shows
 * the matching status markers, buttons and reward display, and it creates icon buttons for item
 * rewards. Clicking Reward asks the network controller for the reward, with a callback chosen by
 * reward type. On success, PlayAdventure runs any adventure from DATAPOOL's achievement result,
 * then a follow-up that shows a common dialog or fires an unlock event. Most exit paths clear
 * vhs_DataMission.root.data, release this dialog and switch screen, so the mission must be set
 * before CreateScreen runs.
 */
using UnityEngine;

public class vhs_DialogMissionDetail : vhs_DialogBase {
    // ミッションダイアログ
    private const string _LABEL_PASS = "Anchor/Panel_Label/";
    private const string _BUTTON_PASS = "Anchor/Common_Button/";
    private const string _STATUS_PASS = "Anchor/Mission_Status/";
    private const string _ITEM_PASS = "Anchor/Panel_Item/";

    private const int _ITEM_NUM = 1;

    private const string _URL_REVIEW_AOS = "http://www.mbga.jp/_game_ichioshi_list";
    private const string _URL_REVIEW_IOS = "http://www.mbga.jp/_game_newly_list";

    /// <summary>
    /// Mission IDs above 900 are contribution missions. ID 901 sends an SNS message, and any other
    /// ID above 900 sends a review message.
    /// </summary>
    private const int _CONTRIBUTION = 900;
    private const int _SEND_SNS = 901;
    private const int _SEND_REVIEW = 902;

    /// <summary>
    /// Values of reward_type[0] that choose both the label shown in CreateScreen and the callback
    /// in GetActionReward. Any other value shows no reward and sends no request.
    /// </summary>
    private const int _REWARD_ITEM = 1;
    private const int _REWARD_BUILDING = 2;
    private const int _REWARD_JOB = 5;
    private const int _REWARD_LESSON = 6;

    /// <summary>
    /// Filled only for item rewards, with one entry per counted rewardID, in step with _button.
    /// </summary>
    private vhs_IconImage[] _icon = null;

    public GameObject _prefabButton = null;
    private GameObject[] _button = null;
    private GameObject parent = null;
    private GameObject _label_reward_item = null;
    private GameObject _label_reward_building = null;
    private GameObject _label_reward_job = null;
    private GameObject _label_reward_lesson = null;

    /// <summary>
    /// Parts of whichever Reward_Building, Reward_Job or Reward_Lesson label is active: the text
    /// before the name, the text after it, and the name itself. All three reward cases reuse them.
    /// </summary>
    private GameObject above = null;
    private GameObject below = null;
    private GameObject name = null;
    private string label_above;
    private string label_below;
    private string label_name;

    /// <summary>
    /// Scratch x coordinate, used first for the below part and then for the whole label group.
    /// </summary>
    private float pos_x;

    /// <summary>
    /// Set by GetActionChallenge before the network request and opened by
    /// OnNetworkResultSendMessage once the result comes back.
    /// </summary>
    private string _url_send_message;

    /// <summary>
    /// Prefix for item button names. ButtonClicked strips it to recover the item ID.
    /// </summary>
    protected string _ITEM_LABEL = "Item_";

    public override void CreateScreen(System.Action<string> listener = null)
    {
        // 左要素を隠す
        _label_reward_item = transform.Find(_LABEL_PASS + "Reward_Item").gameObject;
        _label_reward_item.SetActive(false);
        _label_reward_building = transform.Find(_LABEL_PASS + "Reward_Building").gameObject;
        _label_reward_building.SetActive(false);
        _label_reward_job = transform.Find(_LABEL_PASS + "Reward_Job").gameObject;
        _label_reward_job.SetActive(false);
        _label_reward_lesson = transform.Find(_LABEL_PASS + "Reward_Lesson").gameObject;
        _label_reward_lesson.SetActive(false);

        string labelTxt = vhs_DataMission.root.data.mission_title;
        // Newlines are removed from the title only; Label_Detail gets the mission text unchanged.
        labelTxt = labelTxt.Replace("\n", string.Empty);
        transform.Find(_LABEL_PASS + "Label_Name").GetComponent<UILabel>().text = labelTxt;
        transform.Find(_LABEL_PASS + "Label_Detail").GetComponent<UILabel>().text = vhs_DataMission.root.data.text;

        // ボタン
        transform.Find(_BUTTON_PASS + "Button_Challenge").gameObject.SetActive(false);
        transform.Find(_BUTTON_PASS + "Button_Reward").gameObject.SetActive(false);

        // ステータス
        transform.Find(_STATUS_PASS + "Complete").gameObject.SetActive(false);
        transform.Find(_STATUS_PASS + "New").gameObject.SetActive(false);

        // ステータス・ボタンの表示
        switch (vhs_DataMission.root.state)
        {
            case vhs_ScreenMission._MISSION_STATE.NEW:
                transform.Find(_STATUS_PASS + "New").gameObject.SetActive(true);
                // Only contribution missions (ID above 900) get a Challenge button while NEW.
                // Other NEW missions show no action button.
                if (vhs_DataMission.root.data.ID > _CONTRIBUTION)
                {
                    // 貢献ミッション
                    transform.Find(_BUTTON_PASS + "Button_Challenge").gameObject.SetActive(true);
                }
                break;

            case vhs_ScreenMission._MISSION_STATE.COMPLETE:
                transform.Find(_STATUS_PASS + "Complete").gameObject.SetActive(true);
                transform.Find(_BUTTON_PASS + "Button_Reward").gameObject.SetActive(true);
                break;

            case vhs_ScreenMission._MISSION_STATE.NEW_COMPLETE:
                transform.Find(_STATUS_PASS + "New").gameObject.SetActive(true);
                transform.Find(_STATUS_PASS + "Complete").gameObject.SetActive(true);
                transform.Find(_BUTTON_PASS + "Button_Reward").gameObject.SetActive(true);
                break;
                
            default: // ここに落ちることはない(round_missionの終了で非表示になるので)
                if (vhs_DataMission.root.data.ID > _CONTRIBUTION)
                {
                    // 貢献ミッション
                    transform.Find(_BUTTON_PASS + "Button_Challenge").gameObject.SetActive(true);
                }
                break;
        }

        // 報酬アイテムを生成する

        int labellength = 0;

        // Only the first reward type decides the display, and GetActionReward uses the same value
        // later. The building, job and lesson cases read only rewardID[0].
        switch (vhs_DataMission.root.data.reward_type[0]) {
            case _REWARD_ITEM:
                _label_reward_item.SetActive(true);

                // rewardIDの数を算出
                int rewardsize = 0;
                // Counts rewardIDs up to the first 0, so a zero ends the list. For example, {5, 8,
                // 0, 3} gives 2, and the 3 is never shown.
                for (int i = 0; i < vhs_DataMission.root.data.rewardID.Length; ++i)
                {
                    if (vhs_DataMission.root.data.rewardID[i] == 0)
                        break;
                    rewardsize++;
                }

                _button = new GameObject[rewardsize];
                _icon = new vhs_IconImage[rewardsize];

                for (int i = 0; i < _button.Length; ++i)
                {
                    // reward_count is indexed in step with rewardID, so its entries must line up
                    // with the IDs.
                    int reward_id = vhs_DataMission.root.data.rewardID[i];
                    var sditem = vhs_DataPool.root.GetSDItemID(reward_id);

                    // Slots are named Slot_01, Slot_02 and so on, so the i-th reward goes into
                    // Slot_(i+1). Each counted reward needs a matching slot in the prefab.
                    parent = transform.Find(_ITEM_PASS + "Slot_" + (i + 1).ToString("D2")).gameObject;
                    _button[i] = NGUITools.AddChild(parent, _prefabButton);
                    // The button name carries the item ID; for example, ID 7 gives Item_07, which
                    // ButtonClicked parses back to 7 to open the item detail.
                    _button[i].name = _ITEM_LABEL + reward_id.ToString("D2");

                    _icon[i] = _button[i].GetComponent<vhs_IconImage>();
                    _icon[i].Initialize(vhs_IconImage.TYPE.ITEM);
                    _icon[i].SetImage(sditem.itemicon);

                    UILabel label = _button[i].transform.Find("Num/Label").GetComponent<UILabel>();
                    label.text = "×" + vhs_DataMission.root.data.reward_count[i].ToString();
                }

                // 報酬が2つの時は調整したる
                if (_button.Length == 2) {
                    // With exactly two rewards, the first two slots move to x = -66 and x = 66.
                    // Any other count keeps the prefab positions.
                    transform.Find(_ITEM_PASS + "Slot_01").gameObject.transform.localPosition = new Vector3(-33 * 2, 0, 0);
                    transform.Find(_ITEM_PASS + "Slot_02").gameObject.transform.localPosition = new Vector3(33 * 2, 0, 0);
                }
                break;

            case _REWARD_BUILDING:
                _label_reward_building.SetActive(true);

                // Building, job and lesson rewards share one layout, with above, name and below
                // laid out side by side.
                above = transform.Find(_LABEL_PASS + "Reward_Building" + "/above").gameObject;
                below = transform.Find(_LABEL_PASS + "Reward_Building" + "/below").gameObject;
                name = transform.Find(_LABEL_PASS + "Reward_Building" + "/name").gameObject;
                label_above = transform.Find(_LABEL_PASS + "Reward_Building" + "/above").GetComponent<UILabel>().text;
                label_below = transform.Find(_LABEL_PASS + "Reward_Building" + "/below").GetComponent<UILabel>().text;
                // Linear search of sd_building for the reward ID. If no row matches, name keeps
                // its prefab text.
                for (int i = 0; i < DATAPOOL.root.sd_building.Length; ++i) {
                    if (vhs_DataMission.root.data.rewardID[0] == DATAPOOL.root.sd_building[i].ID) {
                        transform.Find(_LABEL_PASS + "Reward_Building" + "/name").GetComponent<UILabel>().text = DATAPOOL.root.sd_building[i].building_name;
                        break;
                    }
                }
                labellength = transform.Find(_LABEL_PASS + "Reward_Building" + "/name").GetComponent<UILabel>().text.Length;

                // Each character is taken as 20 units wide, and below is placed right after the
                // name. For example, a name at x 10 with 4 characters puts below at 90.
                pos_x = name.transform.localPosition.x + (labellength * 20);
                below.transform.localPosition = new Vector3(pos_x, 0, 0);
                // Centres the group by shifting it left by half its width in integer arithmetic.
                // For example, 3 + 4 + 2 = 9 characters gives 9 * 20 / 2 = 90, so x = -90, with y
                // fixed at -200.
                pos_x = (label_above.Length + labellength + label_below.Length) * 20 / 2 * -1;
                _label_reward_building.transform.localPosition = new Vector3(pos_x, -200, 0);
                break;

            case _REWARD_JOB:
                _label_reward_job.SetActive(true);
                above = transform.Find(_LABEL_PASS + "Reward_Job" + "/above").gameObject;
                below = transform.Find(_LABEL_PASS + "Reward_Job" + "/below").gameObject;
                name = transform.Find(_LABEL_PASS + "Reward_Job" + "/name").gameObject;
                label_above = transform.Find(_LABEL_PASS + "Reward_Job" + "/above").GetComponent<UILabel>().text;
                label_below = transform.Find(_LABEL_PASS + "Reward_Job" + "/below").GetComponent<UILabel>().text;
                // The job name is first taken from the item table for rewardID[0]. It is then
                // replaced by jobname if sd_job has a row with the same ID.
                transform.Find(_LABEL_PASS + "Reward_Job" + "/name").GetComponent<UILabel>().text = vhs_DataPool.root.GetSDItemID(vhs_DataMission.root.data.rewardID[0]).item_name;
                for (int i = 0; i < DATAPOOL.root.sd_job.Length; ++i) {
                    if (vhs_DataMission.root.data.rewardID[0] == DATAPOOL.root.sd_job[i].ID) {
                        transform.Find(_LABEL_PASS + "Reward_Job" + "/name").GetComponent<UILabel>().text = DATAPOOL.root.sd_job[i].jobname;
                        break;
                    }
                }
                labellength = transform.Find(_LABEL_PASS + "Reward_Job" + "/name").GetComponent<UILabel>().text.Length;

                pos_x = name.transform.localPosition.x + (labellength * 20);
                below.transform.localPosition = new Vector3(pos_x, 0, 0);
                pos_x = (label_above.Length + labellength + label_below.Length) * 20 / 2 * -1;
                _label_reward_job.transform.localPosition = new Vector3(pos_x, -200, 0);
                break;

            case _REWARD_LESSON:
                _label_reward_lesson.SetActive(true);

                // The lesson reward shows the item's item_text rather than a name from a separate
                // table.
                var _item = vhs_DataPool.root.GetSDItemID(vhs_DataMission.root.data.rewardID[0]);
                above = transform.Find(_LABEL_PASS + "Reward_Lesson" + "/above").gameObject;
                below = transform.Find(_LABEL_PASS + "Reward_Lesson" + "/below").gameObject;
                name = transform.Find(_LABEL_PASS + "Reward_Lesson" + "/name").gameObject;
                label_above = transform.Find(_LABEL_PASS + "Reward_Lesson" + "/above").GetComponent<UILabel>().text;
                label_below = transform.Find(_LABEL_PASS + "Reward_Lesson" + "/below").GetComponent<UILabel>().text;
                transform.Find(_LABEL_PASS + "Reward_Lesson" + "/name").GetComponent<UILabel>().text = _item.item_text;
                labellength = transform.Find(_LABEL_PASS + "Reward_Lesson" + "/name").GetComponent<UILabel>().text.Length;

                pos_x = name.transform.localPosition.x + (labellength * 20);
                below.transform.localPosition = new Vector3(pos_x, 0, 0);
                pos_x = (label_above.Length + labellength + label_below.Length) * 20 / 2 * -1;
                _label_reward_lesson.transform.localPosition = new Vector3(pos_x, -200, 0);
                break;

            default:
                break;
        }
        // Base setup runs after every label, status marker and reward button is in place.
        base.CreateScreen(listener);
    }

    protected override void
    ButtonClicked(string btnname)
    {
        // Item icon buttons are matched first by the Item_ prefix, so a name containing it never
        // reaches the switch. The ID is parsed from the text that follows the prefix's length.
        if (btnname.IndexOf(_ITEM_LABEL) != -1)
        {
            int item_id = int.Parse(btnname.Substring(_ITEM_LABEL.Length));
            vhs_OpenDetail.OpenItemDetail(item_id);
            return;
        }

        switch (btnname) {
            case "Button_Back":
                // 閲覧済みケアのみなのでクリアしてもOK
                vhs_DataMission.root.data = null;
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);

                // Passes the current screen ID back to SetScreen after the dialog is released,
                // instead of going to a fixed screen.
                vhs_ScreenController.SCREEN_ID crtscr = vhs_Controller.root.screenController.GetCurrentScreen();
                vhs_Controller.root.screenController.SetScreen(crtscr);
                break;

            case "Button_Reward":
                // 達成！！
                GetActionReward(vhs_DataMission.root.data);
                break;

            case "Button_Challenge":
                // 達成状況へGO!!
                GetActionChallenge();
                break;
        }
    }

    // 長押し時
    public void ButtonLongPressed(string btnname)
    {
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
    }

    /// <summary>
    /// Contribution missions store link_url[1] for the callback, then send an SNS message for ID
    /// 901 or a review message for any other ID above 900. Ordinary missions clear the mission and
    /// go to the map.
    /// </summary>
    private void GetActionChallenge() {
        if (vhs_DataMission.root.data.ID > _CONTRIBUTION) {
            if (vhs_DataMission.root.data.ID == _SEND_SNS)
            {
                // SNS送信を促す
                _url_send_message = vhs_DataMission.root.data.link_url[1];
                vhs_Controller.root.networkController.SendSNSMessage(OnNetworkResultSendMessage);
            }
            else
            {
                _url_send_message = vhs_DataMission.root.data.link_url[1];
                vhs_Controller.root.networkController.SendReviewMessage(OnNetworkResultSendMessage);
            }
        } else {
            vhs_DataMission.root.data = null;
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
        }
    }

    // 達成報酬受け取り
    private void GetActionReward(staticdata.mission data) {
        // Chooses the result callback by the first reward type. An unlisted type sends no request
        // and leaves the dialog open.
        switch (data.reward_type[0])
        {
            case _REWARD_ITEM:
                vhs_Controller.root.networkController.GetMissionReward(data.ID, OnNetworkResultRecieve);
                break;

            case _REWARD_BUILDING:
                vhs_Controller.root.networkController.GetMissionReward(data.ID, OnNetworkResultBuild);
                break;

            case _REWARD_JOB:
                vhs_Controller.root.networkController.GetMissionReward(data.ID, OnNetworkResultJob);
                break;

            case _REWARD_LESSON:
                vhs_Controller.root.networkController.GetMissionReward(data.ID, OnNetworkResultLesson);
                break;
        }
    }

    // 達成報酬結果応答（アイテム受取時）
    private void OnNetworkResultRecieve(string result)
    {
        // Any result other than rc_normal returns at once, leaving the dialog open with the
        // mission still set; the other reward handlers do the same.
        if (result != "rc_normal")
        {
            return;
        }

        // アドベンチャー
        PlayAdventure(OnNetworkResultRecieveAdventure);
    }

    /// <summary>
    /// After any adventure, shows the MISSION_GET_REWARD common dialog. Its OK button reaches
    /// GetCompleteReward, which closes both dialogs.
    /// </summary>
    private void OnNetworkResultRecieveAdventure(string result = "")
    {

        //////////   アドベンチャー終了後
        //ダイアログを出す
        vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MISSION_GET_REWARD);

        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, GetCompleteReward);
    }

    // 達成報酬結果応答（建物受取時）
    private void OnNetworkResultBuild(string result)
    {
        if (result != "rc_normal") {
            return;
        }

        // アドベンチャー
        PlayAdventure(OnNetworkResultBuildAdventure);
    }

    // アドベンチャー終了後
    private void OnNetworkResultBuildAdventure(string result = "")
    {
        // 建物解禁イベント実行
        vhs_EventController.root.SetNewBuilding(vhs_DataMission.root.data.rewardID[0]);

        // data is cleared only after SetNewBuilding has read rewardID[0] from it, so these two
        // steps must stay in this order.
        vhs_DataMission.root.data = null;
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
    }

    // 達成報酬結果応答（職受取時）
    private void OnNetworkResultJob(string result)
    {
        if (result != "rc_normal") {
            return;
        }

        // data is cleared before the adventure, so the follow-up takes the job from DATAPOOL's
        // achievement result instead of from the mission.
        vhs_DataMission.root.data = null;

        // アドベンチャー
        PlayAdventure(OnNetworkResultJobAdventure);
    }

    // アドベンチャー終了後
    private void OnNetworkResultJobAdventure(string result = "")
    {
        // 職解禁イベント実行
        int unlockid = DATAPOOL.root.achievement_get_result.achievement_reward[0].rewardID;
        // The first reward in the achievement result holds an unlock ID, which is mapped to a job
        // ID before the unlock event fires.
        int jobid = vhs_DataPool.root.GetJobIDFromUnlockID(unlockid);

        vhs_EventController.root.SetUnlockJob(jobid);

        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
    }

    // 達成報酬結果応答（レッスン受取時）
    private void OnNetworkResultLesson(string result)
    {
        if (result != "rc_normal")
        {
            return;
        }

        // アドベンチャー
        PlayAdventure(OnNetworkResultLessonAdventure);
    }

    /// <summary>
    /// Same flow as the item case, but the common dialog uses the MISSION_ADD_LESSON text.
    /// </summary>
    private void OnNetworkResultLessonAdventure(string result = "")
    {

        // ダイアログを出す
        vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.MISSION_ADD_LESSON);

        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, GetCompleteReward);
    }

    private void PlayAdventure(System.Action<string> listener)
    {
        // With no achievement result, or with adventure 0, the listener runs at once with an empty
        // string, so each reward path reaches its follow-up either way.
        if (DATAPOOL.root.achievement_get_result == null || DATAPOOL.root.achievement_get_result.adventure == 0)
        {
            listener(string.Empty);
            return;
        }

        // Otherwise the event controller is given the adventure number and the listener to call
        // afterwards.
        vhs_EventController.root.PlayMissionAdventure(
            DATAPOOL.root.achievement_get_result.adventure, listener
        );
    }

    // SNS送信
    private void OnNetworkResultSendMessage(string result)
    {
        if (result != "rc_normal")
        {
            return;
        }

        // Opens the link stored by GetActionChallenge, then returns to the mission list rather
        // than the map.
        Application.OpenURL(_url_send_message);
        
        vhs_DataMission.root.data = null;
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
        vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MISSION);
    }

    private void
    GetCompleteReward(string btnname)
    {
        // Only Button_Ok is handled. The common dialog is released before the mission detail
        // dialog.
        switch (btnname) {
            case "Button_Ok":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);

                vhs_DataMission.root.data = null;
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_MISSION_DETAIL);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MISSION);
                break;
        }
    }
}
