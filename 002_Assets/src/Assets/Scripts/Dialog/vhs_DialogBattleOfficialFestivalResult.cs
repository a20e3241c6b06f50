/*
 * Shows the festival result dialog. It hides the main board, back button and main menu, titles the
 * dialog with the festival theme, and requests that theme's ranking reward from the network. Only
 * when the reply is rc_normal does OnNetworkResult build the reward plate, the victory point count
 * and the rank display, and then call the base CreateScreen; other replies skip that step.
 * Button_Next closes the dialog and returns to the official battle top screen.
 */
using UnityEngine;

public class vhs_DialogBattleOfficialFestivalResult : vhs_DialogBase {
    /// <summary>
    /// Backgrounds for ranks 1 to 4; every rank from 4 upward shares the last one.
    /// </summary>
    private string[] _GO_NAME_RANK_BACKGROUND = new string[]{"Sprite_Rank_1", "Sprite_Rank_2", "Sprite_Rank_3", "Sprite_Rank_4"};

    public GameObject _prefabPlate = null;

    private themebattle_ranking_reward_result_t _rankingReward = null;

    private GameObject _goRank = null;
    private GameObject _goBanner = null;
    private GameObject _goRankingRewardPlate = null;
    private GameObject _goVictoryPointRewardPlate = null;

    private vhs_FestivalRewardPlate _rankingRewardPlate = null;
    private vhs_FestivalRewardPlate _victoryPointRewardPlate = null;

    private int _themeId = 0;

    // Use this for initialization
    public override void CreateScreen(System.Action<string> listener = null) {

        // メインメニューの消去
        vhs_Controller.root.mainStatus.RemoveBoard();
        vhs_Controller.root.screenController.RemoveBackButton();
        vhs_Controller.root.screenController.RemoveMainMenu();

        // 初期非表示
        _goRank = transform.Find("Anchor/Panel_Rank").gameObject;
        _goRank.SetActive(false);
        _goBanner = transform.Find("Anchor/Panel_Button/Button_Banner").gameObject;
        _goBanner.SetActive(false);


        playback_t previousPlayback = vhs_DataBattleOfficial.root.eventEnumResult.previous_playback;
        playback_t currentPlayback = vhs_DataBattleOfficial.root.eventEnumResult.playback;
        _themeId = currentPlayback.ID;

        // 前回分がまだあったら
        if (previousPlayback != null && 0 == previousPlayback.end_playback && 0 != previousPlayback.ID) {
            _themeId = previousPlayback.ID;
        }

        var eventTheme = vhs_DataPool.root.GetFestivalDataFromID(_themeId);
        var goTitle = transform.Find("Anchor/Panel_Label/Label_Title").gameObject;
        var labelTitle = goTitle.GetComponent<UILabel>();
        labelTitle.text = eventTheme.theme_name;

        vhs_Controller.root.networkController.GetRankingReward(_themeId, OnNetworkResult);
    }

    protected override void ButtonClicked(string btnname) {

        switch (btnname) {
            case "Button_Next":
                vhs_Controller.root.dialogController.ReleaseDialog(vhs_DialogController.DIALOG_ID.DIALOG_FESTIVAL_RESULT);
                vhs_Controller.root.screenController.SetScreen(vhs_ScreenController.SCREEN_ID.SCREEN_BATTLE_OFFICIAL_TOP);
                break;
        }
    }

    private void OnNetworkResult(string result) {
        if (result != "rc_normal") { return; }
        _rankingReward = DATAPOOL.root.themebattle_ranking_reward_result;

        //ランクごとの報酬
        var parent = transform.Find("Anchor/Panel_FrontWindow/Pos_RankingReward").gameObject;
        _goRankingRewardPlate = NGUITools.AddChild(parent, _prefabPlate);
        _rankingRewardPlate = _goRankingRewardPlate.GetComponent<vhs_FestivalRewardPlate>();
        _rankingRewardPlate.initialization();
        _rankingRewardPlate.SetRewardType(0);
        _rankingRewardPlate.UpdateRewards(_rankingReward.rewards);

        var goVictoryPoints = transform.Find("Anchor/Panel_Numbers/Numbers_VictoryPoint").gameObject;
        var numVictoryPoints = goVictoryPoints.GetComponent<vhs_Number>();
        numVictoryPoints.UpdateNumber("" + _rankingReward.win_point, vhs_Number.NumberColor.BASECOLOR);

        //rankの描画
        _goRank.SetActive(true);
        int rank = _rankingReward.rank;
        var goLabel = _goRank.transform.Find("Label_RankNum").gameObject;
        var labelRank = goLabel.GetComponent<UILabel>();
        labelRank.text = "" + rank;
        // Every rank background is hidden first, so only the matching one shows.
        for (int i = 0; i < _GO_NAME_RANK_BACKGROUND.Length; ++i) {
            var goBgRank = _goRank.transform.Find(_GO_NAME_RANK_BACKGROUND[i]).gameObject;
            goBgRank.SetActive(false);
        }

        // Ranks count from 1, and any rank of 4 or more is clamped to 4, so rank 9 uses
        // Sprite_Rank_4 and rank 2 uses Sprite_Rank_2.
        if (_GO_NAME_RANK_BACKGROUND.Length <= rank) { rank = _GO_NAME_RANK_BACKGROUND.Length; }
        var goMyRankBg = _goRank.transform.Find(_GO_NAME_RANK_BACKGROUND[rank-1]).gameObject;
        goMyRankBg.SetActive(true);

        // The base screen setup runs only after the result data has been laid out.
        base.CreateScreen();
    }
}
