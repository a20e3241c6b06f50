/*
 * Prepares the official battle result dialog from the shared vhs_DataBattleOfficial.root data. It
 * fills the inherited result fields with money, victory points, ability bonuses, icon names,
 * title, and message and board types, then hands over to the base CreateScreen. On Button_Ok it
 * walks the event point rewards one tier at a time, showing one common dialog for each
 * needed-point value and resuming in OnGetWinPointReward. Only when no tier remains does it leave,
 * to the map in tutorial phase 27 and to the official battle top screen otherwise. Button_Skip
 * only raises the skip flag.
 */
using UnityEngine;

public class vhs_DialogBattleOfficialResult : vhs_DialogResultBase {
    private int[] _EFFECT_LIST = { 0, 20, 1, 10, 9, 21, 13, 16, 99 };

    private staticdata.eventtheme _data = null;
    private eventpoint_rewards_t[] _pointRewardList = null;
    private int _lastNeedPoint = 0;

    // Use this for initialization
    public override void CreateScreen(System.Action<string> listener = null) {
        // 表示するエフェクトのIDを登録
        _effectList = _EFFECT_LIST;

        _data = vhs_DataBattleOfficial.root.data;
        // Reset so the reward walk starts from the lowest tier above 0.
        _lastNeedPoint = 0;
        _pointRewardList = vhs_DataBattleOfficial.root.eventBattleResult.eventpoint_rewards;

        battle_rewards_t[] battleReward = vhs_DataBattleOfficial.root.battleReward;
        int itemIndex = 0;
        for (int i = 0; i < battleReward.Length; ++i) {
            int itemId = battleReward[i].item_id;
            int itemNum = battleReward[i].num;

            // Entries with item_id 999 set _money; if there are several such entries the last one
            // wins, and other items are ignored here.
            if (999 == itemId) {
                _money = itemNum;
            }
        }

        // 各種情報
        _numVictoryPoints = vhs_DataBattleOfficial.root.eventBattleResult.add_win_point;
        _numTotalVictoryPoints = vhs_DataBattleOfficial.root.battleResult.win_point;

        // 増加情報
        int bonusWinPoint = vhs_DataBattleOfficial.root.eventBattleResult.bonus_win_point;
        int bonusMoney = vhs_DataBattleOfficial.root.eventBattleResult.bonus_money;

        // Bonus values are copied only when positive; otherwise the inherited fields keep their
        // values.
        if (0 < bonusWinPoint) {
            _abilityBonusPoint = bonusWinPoint;
        }

        if (0 < bonusMoney) {
            _abilityBonusMoney = bonusMoney;
        }

        // アビリティリストのアイコン名を求める
        battle_ability_t[] otherAbilityList = vhs_DataBattleOfficial.root.eventBattleResult.other_ability;

        // Chooses icon names for the bonuses. An ability with a money number or rate becomes the
        // money icon, and one with an event point number or rate becomes the point icon. Abilities
        // without data are skipped, and later matches overwrite earlier ones.
        for (int i = 0; i < otherAbilityList.Length; i++) {
            staticdata.battleability data = vhs_DataPool.root.GetAbilityDataFromID(otherAbilityList[i].ability_id);
            if (data == null) continue;
            if (0 < bonusMoney) {
                if (data.moneynum != 0 || data.moneyrate != 0) {
                    _abilityIconName = data.abilityicon;
                }
            }
            if (0 < bonusWinPoint) {
                if (data.eventpoint_num != 0 || data.eventpoint_rate != 0) {
                    _abilityIconName2 = data.abilityicon;
                }
            }
        }

        // タイトル
        _title = _data.theme_name;

        // デフォルト
        _typeMessage = 8;
        _typeResultBoard = 10;

        // 引き分け
        if (vhs_DataBattleOfficial.root.battleResult.result == 1) {
            _typeMessage = 7;
            _typeResultBoard = 11;
        }
        // 負け
        if (vhs_DataBattleOfficial.root.battleResult.result == 2) {
            _typeMessage = 6;
            _typeResultBoard = 12;
        }
        _isFestival = true;

        base.CreateScreen(null);
    }

    protected override void ButtonClicked(string btnname) {

        switch (btnname) {
            case "Button_Ok":
                // While a reward tier remains, the dialog is shown and the break hands navigation
                // over to OnGetWinPointReward.
                if (_pointRewardList != null && 0 < _pointRewardList.Length) {
                    if (SetPointRewardDialog(_lastNeedPoint)) break;
                }
                // In tutorial phase 27 the dialog leaves for the map without calling
                // ReleaseMainMenuDisabled; otherwise that call is made and the official battle top
                // screen is shown.
                if (vhs_Controller.root.tutorialController.GetPhase() == 27) {
                    vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_RESULT);
                    vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
                } else {
                    vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
                    vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_RESULT);
                    vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
                }

                break;

            case "Button_Skip":
                _isSkip = true;
                break;
        }
    }

    #region get point
    private bool SetPointRewardDialog(int lastNeedPoint) {
        int needPoint = 0;
        // Takes the first entry in list order whose needpoint is above the last one shown. With
        // needpoints 10, 10 and 30, successive calls yield 10, then 30, then nothing.
        for (int i = 0; i < _pointRewardList.Length; ++i) {
            if (lastNeedPoint < _pointRewardList[i].needpoint) {
                needPoint = _pointRewardList[i].needpoint;
                break;
            }
        }

        // No higher tier was found, so nothing is shown and the caller moves on.
        if (needPoint == 0) return false;

        string rewardList = string.Empty;
        int rewardCount = 0;

        for (int i = 0; i < _pointRewardList.Length; ++i) {
            var reward = _pointRewardList[i];
            // Collects every reward of the chosen tier, one per line, and skips items that have no
            // data; with two items at 10 points the text has two lines joined by a newline.
            if (reward.needpoint != needPoint) continue;
            var item = vhs_DataPool.root.GetSDItemID(reward.item_id);
            if (item == null) continue;
            if (0 < rewardCount) {
                rewardList += "\n";
            }
            rewardList += item.item_name + " " + vhs_DataDialogCommon.STRING_NUM_TIMES_J + " " + reward.num;
            rewardCount++;
        }


        var replaceTable = new vhs_DataDialogCommon.ReplaceTable[]{
            new vhs_DataDialogCommon.ReplaceTable("$WIN_POINT$", "" + needPoint),
            new vhs_DataDialogCommon.ReplaceTable("$REWARD_LIST$",rewardList)
        };

        vhs_DataDialogCommon.SetCommonParam(vhs_DataDialogCommon.COMMON_ID.GET_WIN_POINT_REWARD, replaceTable);
        vhs_Controller.root.dialogController.SetDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON, OnGetWinPointReward);

        // Remembered so that the next call moves on to the following tier.
        _lastNeedPoint = needPoint;
        return true;
    }

    public void OnGetWinPointReward(string btnname) { 
        vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_COMMON);
        // Closing one reward dialog opens the next tier if there is one; only after the last tier
        // does it leave the screen, by the same two routes as Button_Ok.
        if (SetPointRewardDialog(_lastNeedPoint)) return;

        if (vhs_Controller.root.tutorialController.GetPhase() == 27) {
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_RESULT);
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_MAP);
        } else {
            vhs_Controller.root.mainStatus.ReleaseMainMenuDisabled();
            vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_BATTLE_OFFICIAL_RESULT);
            vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
        }
    }
    #endregion
}
