/*
 * Holds the shared state of official theme battles and festival events in one static instance,
 * root, which screens and dialogs read and write between network calls. This state covers theme
 * data, matching and battle results, the event formation and the chosen contender. The getter
 * methods turn the stored event formation and selected matching into musume ids and job ids for
 * each slot. When an index is past the data, they return empty values instead of failing.
 */
using UnityEngine;

public class vhs_DataBattleOfficial {
    public static readonly vhs_DataBattleOfficial root = new vhs_DataBattleOfficial();

    public staticdata.eventtheme data = null;
    public staticdata.eventthemeslot slotdata = null;         //!< 祭りの時に利用(選択したスロットのデータ)
    public int day = 0;
    public themebattle_t matchingResult = null;    //!< マッチング結果
    public themebattle_t battleResult = null;      //!< バトル結果
    public bool checkRivalList = false;         //!< マッチング確認フラグ
    public int npc_list_id = 0;                 //!< 優先対戦テーブルを使う場合
    public staticdata.job[] musumesjob = null;
    public staticdata.job[] rivalsjob = null;

    public staticdata.grouprankingreward rankingreward = null;
    public int typeReward = 0;

    public themebattle_event_enum_result_t eventEnumResult = null;
    public event_formation_param_t eventFormation = null;
    public event_matching_t[] eventMatching = null;
    public int selectedContender = 0;
    public event_matching_t selectedMatching = null;
    public eventbattle_result_t eventBattleResult = null;
    public battle_rewards_t[] battleReward = null;
    public next_info_t nextInfo = null;

    /// <summary>
    /// Sizes the four result arrays to data.theme_type, so data must be set first; any earlier
    /// arrays are replaced with new zeroed ones.
    /// </summary>
    public void InitializeResult() {
        if (battleResultParamID != null) { battleResultParamID = null; }
        if (battleResultMyParams != null) { battleResultMyParams = null; }
        if (battleResultRivalParams != null) { battleResultRivalParams = null; }
        if (battleResultResults != null) { battleResultResults = null; }
        battleResultParamID = new int[data.theme_type];
        battleResultMyParams = new int[data.theme_type];
        battleResultRivalParams = new int[data.theme_type];
        battleResultResults = new int[data.theme_type];
    }
    public string[] resultminichara;            //!< リザルト表示させるミニキャラ画像一覧
    public int[] battleResultParamID;
    public int[] battleResultMyParams;
    public int[] battleResultRivalParams;
    public int[] battleResultResults;
    public bool tutorialopening = false;

    public vhs_DataBattleOfficial() {
        // Matching and battle results start as empty objects rather than null.
        matchingResult = new themebattle_t();
        battleResult = new themebattle_t();
        data = null;            //!< 何も設定する必要がない
        checkRivalList = false;
        npc_list_id = 0;
        typeReward = 0; //バトル用の焼き付け報酬用データ
    }

    public formation_param_t GetCheerFormationParam(int index) {
        // eventFormation must be set; a null value comes back only when the cheer list is null or
        // the index is past its end.
        var param = eventFormation.cheer_formation_param;
        if (param == null) { return null; }
        if (param.Length <= index) { return null; }
        return param[index];
    }

    public event_matching_t GetMatchingInfoByIndex(int index) {
        if (eventMatching == null) { return null; }
        if (eventMatching.Length <= index) { return null; }
        return eventMatching[index];
    }

    public string GetPlayerSetMusumeUidByIndex(int index) {
        var param = GetCheerFormationParam(index);
        // An empty or out-of-range slot gives an empty unique id.
        if (param == null) { return string.Empty; }
        return param.musume_unique;
    }

    public int GetPlayerSetJobIdByIndex(int index) {
        var param = GetCheerFormationParam(index);
        if (param == null) { return 0; }
        string musumeUid = param.musume_unique;
        var musume = vhs_DataPool.root.GetJobMusume(musumeUid);
        // When no musume with that unique id is found, the job of the vacancy NPC in
        // eventEnumResult is returned, so eventEnumResult must be set.
        if (musume == null) { //NPCを表示
            return eventEnumResult.vacancy_npc.jobid;
        }
        return musume.job_id;
    }

    public int GetRivalSetJobIdByIndex(int index) {
        int jobId = 0;
        // Indices 0 to 4 map to rival_job1 to rival_job5 of selectedMatching, and any other index
        // returns 0; selectedMatching must be set before the call.
        switch (index) {
            case 0:
                jobId = selectedMatching.rival_job1;
                break;
            case 1:
                jobId = selectedMatching.rival_job2;
                break;
            case 2:
                jobId = selectedMatching.rival_job3;
                break;
            case 3:
                jobId = selectedMatching.rival_job4;
                break;
            case 4:
                jobId = selectedMatching.rival_job5;
                break;
        }
        return jobId;
    }
}
