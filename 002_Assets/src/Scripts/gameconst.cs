/*
 * Holds the game's shared codes as public const fields, grouped into one class per domain such as
 * abilities, items, missions, tutorials and server result codes. Nothing here runs: each value is
 * compiled into the code that reads it, so changing a value means rebuilding everything that
 * references it. Many groups encode structure in the numbers, with a tens digit picking a family
 * and a units digit picking a slot. Several codes in different classes share a value or a name, so
 * a comparison must use the constant from the right class.
 */
using System.Security.Cryptography;

namespace CONSTPARAM
{
    /// <summary>
    /// Codes that describe an ability: its target, broad type, effect type, trigger condition,
    /// compared parameter, special ability and equipment position. Each group is its own numbering,
    /// so the same integer means different things depending on which field holds it.
    /// </summary>
    public class DEF_ability
    {
        /// <summary>
        /// Target codes run 0 to 6 with no gaps. Each 'my' target is followed by its 'enemy'
        /// counterpart (myformation 3, enemyformation 4; myjob 5, enemyjob 6).
        /// </summary>
        public const int target_other = 0;
        public const int target_myself = 1;
        public const int target_enemy = 2;
        public const int target_myformation = 3;
        public const int target_enemyformation = 4;
        public const int target_myjob = 5;
        public const int target_enemyjob = 6;

        /// <summary>
        /// Ability types start at 1, so 0 is not a value in this group.
        /// </summary>
        public const int ability_type_battle_buff = 1;
        public const int ability_type_battle_debuff = 2;
        public const int ability_type_battle_other = 3;
        public const int ability_type_parttimejob = 4;
        public const int ability_type_lesson = 5;

        /// <summary>
        /// 0 means no effect. From 1 to 6, odd values are the buff side and even values are the
        /// matching debuff side of each plain, counter and closscounter pair. Winpoint and money
        /// bonuses follow at 7 and 8.
        /// </summary>
        public const int type_none = 0;
        public const int type_buff = 1;
        public const int type_debuff = 2;
        public const int type_counter_buff = 3;
        public const int type_counter_debuff = 4;
        public const int type_closscounter_buff = 5;
        public const int type_closscounter_debuff = 6;
        public const int type_winpoint_bonus = 7;
        public const int type_money_bonus = 8;

        /// <summary>
        /// Codes 0 to 4 name the context an ability applies in. The later condition groups jump to
        /// multiples of ten, which leaves gaps between groups.
        /// </summary>
        public const int condition_theme_battle = 0;
        public const int condition_event_theme_join = 1;
        public const int condition_growth_theme_join = 2;
        public const int condition_lesson = 3;
        public const int condition_parttimejob = 4;

        public const int condition_battleslot = 10;
        public const int condition_job = 20;

        /// <summary>
        /// Formation conditions are 30 plus the slot: leader is 30 and the fourth slot is 30 + 4 =
        /// 34.
        /// </summary>
        public const int condition_formation_leader = 30;
        public const int condition_formation_first = 31;
        public const int condition_formation_second = 32;
        public const int condition_formation_third = 33;
        public const int condition_formation_fourth = 34;

        /// <summary>
        /// The units digit picks the scope in a fixed order: 0 all, 1 job, 2 cloth, 3 weapon, 4
        /// accessory. For example, buff on weapon is 40 + 3 = 43.
        /// </summary>
        public const int condition_buff_position_all = 40;
        public const int condition_buff_position_job = 41;
        public const int condition_buff_position_cloth = 42;
        public const int condition_buff_position_weapon = 43;
        public const int condition_buff_position_accessory = 44;

        /// <summary>
        /// Each debuff position is its buff counterpart plus 10, so condition_buff_position_cloth
        /// 42 pairs with 52.
        /// </summary>
        public const int condition_debuff_position_all = 50;
        public const int condition_debuff_position_job = 51;
        public const int condition_debuff_position_cloth = 52;
        public const int condition_debuff_position_weapon = 53;
        public const int condition_debuff_position_accessory = 54;

        public const int condition_set_counter = 60;

        /// <summary>
        /// compare_exercise through compare_sociable use the same numbers 1 to 5 as DEF_paramnames
        /// exercise through sociable, in the same order. 0 stands for all of them.
        /// </summary>
        public const int compare_all = 0;
        public const int compare_exercise = 1;
        public const int compare_battle = 2;
        public const int compare_intellect = 3;
        public const int compare_charm = 4;
        public const int compare_sociable = 5;

        /// <summary>
        /// Special abilities use a tens digit for the family (1 buff, 2 debuff, 3 counter) and a
        /// units digit for the scope in the order all, job, cloth, weapon, accessory.
        /// spability_counter_weapon is 30 + 3 = 33.
        /// </summary>
        public const int spability_none = 0;

        public const int spability_buff_all = 10;
        public const int spability_buff_job = 11;
        public const int spability_buff_cloth = 12;
        public const int spability_buff_weapon = 13;
        public const int spability_buff_accessory = 14;

        public const int spability_debuff_all = 20;
        public const int spability_debuff_job = 21;
        public const int spability_debuff_cloth = 22;
        public const int spability_debuff_weapon = 23;
        public const int spability_debuff_accessory = 24;

        public const int spability_counter_all = 30;
        public const int spability_counter_job = 31;
        public const int spability_counter_cloth = 32;
        public const int spability_counter_weapon = 33;
        public const int spability_counter_accessory = 34;

        /// <summary>
        /// Positions are zero-based in the order job, cloth, weapon, accessory. Each one is the
        /// spability units digit minus one: weapon is 3 there and 2 here.
        /// </summary>
        public const int ability_position_job = 0;
        public const int ability_position_cloth = 1;
        public const int ability_position_weapon = 2;
        public const int ability_position_accessory = 3;
    }

    /// <summary>
    /// Fixed IDs for adventure scenes: hint-job scenes, the numbered tutorial events, and the
    /// student and festival tutorials.
    /// </summary>
    public class DEF_adventure
    {
        /// <summary>
        /// 0 is the event entry, and the three hint variants sit together at 7001 to 7003.
        /// </summary>
        public const int ID_HINTJOB_EVENT = 0;
        public const int ID_HINTJOB_NON_JOB = 7001;
        public const int ID_HINTJOB_NON_PARAM = 7002;
        public const int ID_HINTJOB_PARAM = 7003;

        /// <summary>
        /// Tutorial event n has ID 1000 + n, so events 1 to 61 cover 1001 to 1061. Adding an event
        /// 62 keeps that pattern with 1062, which stays below 1101.
        /// </summary>
        public const int ID_TUTORIAL_EVENT_1 = 1001;
        public const int ID_TUTORIAL_EVENT_2 = 1002;
        public const int ID_TUTORIAL_EVENT_3 = 1003;
        public const int ID_TUTORIAL_EVENT_4 = 1004;
        public const int ID_TUTORIAL_EVENT_5 = 1005;
        public const int ID_TUTORIAL_EVENT_6 = 1006;
        public const int ID_TUTORIAL_EVENT_7 = 1007;
        public const int ID_TUTORIAL_EVENT_8 = 1008;
        public const int ID_TUTORIAL_EVENT_9 = 1009;
        public const int ID_TUTORIAL_EVENT_10 = 1010;
        public const int ID_TUTORIAL_EVENT_11 = 1011;
        public const int ID_TUTORIAL_EVENT_12 = 1012;
        public const int ID_TUTORIAL_EVENT_13 = 1013;
        public const int ID_TUTORIAL_EVENT_14 = 1014;
        public const int ID_TUTORIAL_EVENT_15 = 1015;
        public const int ID_TUTORIAL_EVENT_16 = 1016;
        public const int ID_TUTORIAL_EVENT_17 = 1017;
        public const int ID_TUTORIAL_EVENT_18 = 1018;
        public const int ID_TUTORIAL_EVENT_19 = 1019;
        public const int ID_TUTORIAL_EVENT_20 = 1020;
        public const int ID_TUTORIAL_EVENT_21 = 1021;
        public const int ID_TUTORIAL_EVENT_22 = 1022;
        public const int ID_TUTORIAL_EVENT_23 = 1023;
        public const int ID_TUTORIAL_EVENT_24 = 1024;
        public const int ID_TUTORIAL_EVENT_25 = 1025;
        public const int ID_TUTORIAL_EVENT_26 = 1026;
        public const int ID_TUTORIAL_EVENT_27 = 1027;
        public const int ID_TUTORIAL_EVENT_28 = 1028;
        public const int ID_TUTORIAL_EVENT_29 = 1029;
        public const int ID_TUTORIAL_EVENT_30 = 1030;
        public const int ID_TUTORIAL_EVENT_31 = 1031;
        public const int ID_TUTORIAL_EVENT_32 = 1032;
        public const int ID_TUTORIAL_EVENT_33 = 1033;
        public const int ID_TUTORIAL_EVENT_34 = 1034;
        public const int ID_TUTORIAL_EVENT_35 = 1035;
        public const int ID_TUTORIAL_EVENT_36 = 1036;
        public const int ID_TUTORIAL_EVENT_37 = 1037;
        public const int ID_TUTORIAL_EVENT_38 = 1038;
        public const int ID_TUTORIAL_EVENT_39 = 1039;
        public const int ID_TUTORIAL_EVENT_40 = 1040;
        public const int ID_TUTORIAL_EVENT_41 = 1041;
        public const int ID_TUTORIAL_EVENT_42 = 1042;
        public const int ID_TUTORIAL_EVENT_43 = 1043;
        public const int ID_TUTORIAL_EVENT_44 = 1044;
        public const int ID_TUTORIAL_EVENT_45 = 1045;
        public const int ID_TUTORIAL_EVENT_46 = 1046;
        public const int ID_TUTORIAL_EVENT_47 = 1047;
        public const int ID_TUTORIAL_EVENT_48 = 1048;
        public const int ID_TUTORIAL_EVENT_49 = 1049;
        public const int ID_TUTORIAL_EVENT_50 = 1050;
        public const int ID_TUTORIAL_EVENT_51 = 1051;
        public const int ID_TUTORIAL_EVENT_52 = 1052;
        public const int ID_TUTORIAL_EVENT_53 = 1053;
        public const int ID_TUTORIAL_EVENT_54 = 1054;
        public const int ID_TUTORIAL_EVENT_55 = 1055;
        public const int ID_TUTORIAL_EVENT_56 = 1056;
        public const int ID_TUTORIAL_EVENT_57 = 1057;
        public const int ID_TUTORIAL_EVENT_58 = 1058;
        public const int ID_TUTORIAL_EVENT_59 = 1059;
        public const int ID_TUTORIAL_EVENT_60 = 1060;
        public const int ID_TUTORIAL_EVENT_61 = 1061;
        /// <summary>
        /// The student tutorial is 1101, and festival tutorial n is 1101 + n, giving 1102 to 1107.
        /// </summary>
        public const int ID_TUTORIAL_STUDENT = 1101;
        public const int ID_TUTORIAL_FESTIVAL_1 = 1102;
        public const int ID_TUTORIAL_FESTIVAL_2 = 1103;
        public const int ID_TUTORIAL_FESTIVAL_3 = 1104;
        public const int ID_TUTORIAL_FESTIVAL_4 = 1105;
        public const int ID_TUTORIAL_FESTIVAL_5 = 1106;
        public const int ID_TUTORIAL_FESTIVAL_6 = 1107;
    }

    /// <summary>
    /// Adventure script command codes run from 1 to 24 with no gaps. Code that dispatches on them
    /// can treat any value outside that range as unknown.
    /// </summary>
    public class DEF_ADVENTURE_COMMAND
    {
        /// <summary>
        /// L, C and R are 1 to 3, and each delete command is its target plus 3 (COMMAND_DEL_C = 2 +
        /// 3 = 5). 7 removes all three at once.
        /// </summary>
        public const int COMMAND_L = 1;
        public const int COMMAND_C = 2;
        public const int COMMAND_R = 3;
        public const int COMMAND_DEL_L = 4;
        public const int COMMAND_DEL_C = 5;
        public const int COMMAND_DEL_R = 6;
        public const int COMMAND_DEL_LCR = 7;
        public const int COMMAND_WAIT = 8;
        /// <summary>
        /// Each message command is followed directly by its delete command, 9 and then 10.
        /// </summary>
        public const int COMMAND_MESSAGE = 9;
        public const int COMMAND_DEL_MESSAGE = 10;
        public const int COMMAND_FI = 11;
        public const int COMMAND_FO = 12;
        public const int COMMAND_SCALE_UP = 13;
        public const int COMMAND_SCALE_DOWN = 14;
        public const int COMMAND_SELECT = 15;
        public const int COMMAND_JUMP = 16;
        public const int COMMAND_IMAGE = 17;
        /// <summary>
        /// The three screen-change commands sit together at 18 to 20. The two dialog commands
        /// follow at 21 and 22.
        /// </summary>
        public const int COMMAND_SCREEN_CLASS_DAYTIME = 18;
        public const int COMMAND_SCREEN_MAP_DAYTIME = 19;
        public const int COMMAND_SCREEN_MAP_NIGHTTIME = 20;
        public const int COMMAND_DIALOG_BLOOD_RESULT = 21;
        public const int COMMAND_DIALOG_TALK_RESULT = 22;
        public const int COMMAND_BG = 23;
        public const int COMMAND_FINISH = 24;
    }

    /// <summary>
    /// The two bonus type values are the same as DEF_parttimejob.bonus_type_money and
    /// bonus_type_drop (1 and 2).
    /// </summary>
    public class DEF_building
    {
        public const int bonus_type_money = 1;// 収入
        public const int bonus_type_drop = 2;// アイテムドロップ率
    }

    public class DEF_character
    {
        public const int gem_erase_num = 15;
    }

    /// <summary>
    /// TYPE values are 1-based and ORDER values are 0-based. For cloth, weapon and accessory, ORDER
    /// equals TYPE - 1. TYPE_OTHER is a single type but has three order slots, 3 to 5.
    /// </summary>
    public class DEF_equip
    {
        public const int TYPE_CLOTH = 1;
        public const int TYPE_WEAPON = 2;
        public const int TYPE_ACCESSORY = 3;
        public const int TYPE_OTHER = 4;

        /// <summary>
        /// Six ORDER values, 0 to 5, so anything indexed by them needs six entries.
        /// </summary>
        public const int ORDER_CLOTH = 0;// 服
        public const int ORDER_WEAPON = 1;// 武器
        public const int ORDER_ACCESSORY = 2;// アクセサリ
        public const int ORDER_OTHER1 = 3;
        public const int ORDER_OTHER2 = 4;
        public const int ORDER_OTHER3 = 5;
    }

    /// <summary>
    /// Compare DEF_joblevel.GROW_MONEY, which is 10000, a hundred times this value.
    /// </summary>
    public class DEF_equiplevel
    {
        public const int GROW_MONEY = 100;// 💰
    }

    /// <summary>
    /// Upper bounds used by event themes.
    /// </summary>
    public class DEF_eventtheme
    {
        public const int SP_BONUS_MAX = 500;// SPイベント×
        /// <summary>
        /// Both cheer maxima equal DEF_FRIENDSUPPORT.CHEER_LIMIT, 10.
        /// </summary>
        public const int CHEER_FRIEND_MAX = 10;// cheer上(fri)
        public const int CHEER_SUGGESTIN_MAX = 10;// cheer上(sug)

        public const int TUTORIAL_ID = 999;
        /// <summary>
        /// 9999 also appears as DEF_TUTORIAL.GACHA_ID_1 and END_STEP_FES. The name tells which
        /// meaning applies.
        /// </summary>
        public const int MOB_NPC_ID = 9999;// 友達募集のNPCのuser_id

        public const int ACTIVE_USER_DAYS = 3;
    }

    /// <summary>
    /// Each key is the constant's own name in lower case. These carry an fm_ prefix, while
    /// DEF_RESULT_CODE uses rc_, so FM_SNS_ONCE_MUSUME and RC_SNS_ONCE_MUSUME are different
    /// strings.
    /// </summary>
    public class DEF_FEED_MESSAGE
    {
        public const string FM_SNS_NEED_AP = "fm_sns_need_ap";// [SNS]
        public const string FM_SNS_ONCE_MUSUME = "fm_sns_once_musume";// [SNS]むすめごと１日１回
        public const string FM_SNS_SELECTION = "fm_sns_selection";// [ｾﾚｸｼｮﾝ直訴]
        public const string FM_SNS_FESTIVAL = "fm_sns_festival";// [記念日]
    }

    /// <summary>
    /// Status codes run 0 to 3, followed by the cheer limits and rewards.
    /// </summary>
    public class DEF_FRIENDSUPPORT
    {
        // status
        public const int STATUS_REQUEST = 0;
        public const int STATUS_ACCEPT = 1;
        public const int STATUS_ACCEPT_OLDER = 2;
        public const int STATUS_CHARGE = 3;

        // cheer
        public const int CHEER_LIMIT = 10;
        public const int REQUEST_LIMIT = 100;
        /// <summary>
        /// The normal reward and the max reward hold the same ID (998) and count (10). Changing one
        /// does not change the other.
        /// </summary>
        public const int CHEER_REWARD_ID = 998;
        public const int CHEER_REWARD_NUM = 10;
        public const int CHEER_MAX_REWARD_ID = 998;
        public const int CHEER_MAX_REWARD_NUM = 10;
    }

    /// <summary>
    /// Gacha types 1 to 5 are consecutive. The ticket type stands apart at 101.
    /// </summary>
    public class DEF_gacha
    {
        public const int type_gacha_normal = 1;
        public const int type_gacha_premium = 2;
        public const int type_gacha_fever = 3;
        public const int type_gacha_box = 4;
        public const int type_gacha_step = 5;
        public const int type_gacha_ticket = 101;
    }
    /// <summary>
    /// Theme kinds 0 to 2, then result codes.
    /// </summary>
    public class DEF_growththeme
    {
        // type
        public const int type_growth = 0;// 育成
        public const int type_event = 1;// イベント
        public const int type_quest = 2;

        // const
        public const int result_lose = 0;
        public const int result_win = 1;
        public const int result_perfect = 2;
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public class DEF_info
    {
        // ニュースタイプ
    }
    /// <summary>
    /// Invite bonus sources, numbered 1 to 3.
    /// </summary>
    public class DEF_invitebonusdata
    {
        public const int type_invited = 1;
        public const int type_invite = 2;
        public const int type_sns = 3;
    }
    /// <summary>
    /// Item codes come in two separate numberings: type_ values classify items and id_ values name
    /// particular items. The same number can mean different things in each, for example 998 is
    /// type_jobflag and also id_equip_point.
    /// </summary>
    public class DEF_item
    {
        public const int type_frame = 2; // フレーム
        public const int type_eventexp = 4; // イベントexp
        public const int type_schoolexp = 5; // 学校Exp
        public const int type_gachapoint = 6; // ガチャpt
        public const int type_rarepoint = 7; // レア度pt
        public const int type_money = 9; // お金
        public const int type_costume = 10; // コスチューム
        /// <summary>
        /// The flag types at 998 and 999 sit far above the other type codes. The same is true of
        /// the puzzle item type at 100.
        /// </summary>
        public const int type_puzzleitem = 100; // パズルアイテム
        public const int type_jobflag = 998; // フェスアイテム
        public const int type_eventflag = 999; // フェスアイテム
        public const int id_battle_ticket = 1; // バトルチケット
        public const int id_sns_recovery = 100; // SNS回復料。使用分下駄履き

        /// <summary>
        /// Ticket IDs sit in their own 500 range, apart from the 1 and 100 IDs above and the 994 to
        /// 999 block below.
        /// </summary>
        public const int id_gacha_ticket = 500;		//ガチャチケット
        public const int id_help_ticket = 501;		//救援チケット

        /// <summary>
        /// The point and money IDs fill 994 to 999. id_rare_point and id_princess_juel are both
        /// 997, so one switch cannot list both as case labels, and a test against either one
        /// matches the other.
        /// </summary>
        public const int id_event_point = 994;
        public const int id_academy_point = 995;
        public const int id_gacha_point = 996;
        public const int id_rare_point = 997;
        public const int id_princess_juel = 997; // 宝石
        public const int id_equip_point = 998;
        public const int id_money = 999; // お金

        /// <summary>
        /// The starting amount and the two tutorial payouts are stored separately. If both payouts
        /// are added to the start with nothing spent, the total is 5000 + 3000 + 8000 = 16000.
        /// </summary>
        public const int init_money = 5000; // 初期所持金

        public const int tutorial_1st_money = 3000; // 1回目チュートリアル後獲得所持金
        public const int tutorial_2nd_money = 8000; // 2回目チュートリアル後獲得所持金

        /// <summary>
        /// Categories 0 to 12 are consecutive, so a table indexed by them needs at least 13 slots.
        /// </summary>
        public const int category_other = 0;	// const_arrayのindex代用
        public const int category_ap = 1;	// const_arrayのindex代用
        public const int category_cheer = 2;	// const_arrayのindex代用
        public const int category_ext_costume = 3;	// const_arrayのindex代用
        public const int category_ext_job = 4;	// const_arrayのindex代用
        public const int category_ext_friend = 5;	// const_arrayのindex代用
        public const int category_ext_puzzle = 6;	// const_arrayのindex代用
        public const int category_continue = 7;	// const_arrayのindex代用
        public const int category_expedition = 8;	// const_arrayのindex代用
        public const int category_turn = 9;	// const_arrayのindex代用
        public const int category_gacha = 10;	// const_arrayのindex代用
        public const int category_costume = 11;	// const_arrayのindex代用
        public const int category_help_ticket = 12;		// 援助チケット

        /// <summary>
        /// Karma and favorability jump to 50 and 51. An index-based table covering them would need
        /// 52 slots. They are also unrelated to the 1001 and 1002 codes for the same names in
        /// DEF_paramnames.
        /// </summary>
        public const int category_karma = 50;	// const_arrayのindex代用
        public const int category_favorability = 51;	// const_arrayのindex代用

        /// <summary>
        /// Both fields are 1.
        /// </summary>
        public const int reset_type = 1; // リセットのスケジュールタイプ

        public const int visible_flag = 1; // データ表示フラグ
    }

    public class DEF_job
    {
        /// <summary>
        /// 8 is the ID given to a player's first job.
        /// </summary>
        public const int FIRST_JOB_ID = 8; //職業 //ジャンプ 8  初期値 

    }
    public class DEF_joblevel
    {
        public const int GROW_MONEY = 10000;    // 💰
    }
    /// <summary>
    /// DEF_schedule also has a MUSUME_LAST_DAY, set to 16. Code must qualify the name with its
    /// class to get the intended value.
    /// </summary>
    public class DEF_lastday
    {
        // みらいちゃんの残り日数
        public const int MUSUME_LAST_DAY = 20;
    }

    /// <summary>
    /// Each limit with an _EXT_ partner adds to 100 when the partner is added: friends 10 + 90,
    /// jobs 10 + 90, costumes 50 + 50, puzzles 10 + 90. Items have no extension.
    /// </summary>
    public class DEF_limitnum
    {
        // 持ち物制限
        public const int ITEM_NUM_LIMIT = 10;
        public const int FRIEND_NUM_LIMIT = 10;
        public const int FRIEND_NUM_EXT_LIMIT = 90;
        public const int JOB_NUM_LIMIT = 10;
        public const int JOB_NUM_EXT_LIMIT = 90;
        public const int COSTUME_NUM_LIMIT = 50;
        public const int COSTUME_NUM_EXT_LIMIT = 50;
        public const int PUZZLE_NUM_LIMIT = 10;
        public const int PUZZLE_NUM_EXT_LIMIT = 90;
        /// <summary>
        /// At most 5 suggestions are used at a time, and up to 100 can be cached.
        /// </summary>
        public const int MAX_SUGGESTION_CACHE = 100;
        public const int MAX_SUGGESTION = 5;
        /// <summary>
        /// The three daughter gauges all share a limit of 100.
        /// </summary>
        public const int MUSUME_KARMA_LIMIT = 100;
        public const int MUSUME_FAVORABILITY_LIMIT = 100;
        public const int MUSUME_STRESS_LIMIT = 100;
        /// <summary>
        /// SNS_JOB is twice SNS_AP.
        /// </summary>
        public const int SNS_AP = 50;
        public const int SNS_JOB = 100;
        public const int PRESENT_LIMIT = 100;
        public const int GROUPING_LINE_NUM = 3;// グループ募集戦歴表示行数
        /// <summary>
        /// The class capacity (500) is five times the recruiting capacity (100).
        /// </summary>
        public const int GROUPING_CLASS_CAPACITY = 500;// グループ上限
        public const int GROUPING_CAPACITY = 100;// グループ募集上限数
        public const int MATCHING_NUM = 5;// マッチング数
    }

    /// <summary>
    /// Login bonus settings. END_TUTORIAL_STEP is 0 here, while DEF_TUTORIAL.END_STEP is 26.
    /// </summary>
    public class DEF_loginbonus
    {
        public const int SEPARATE_HOUR = 4;
        public const int END_TUTORIAL_STEP = 0; // チュートリアル打ち止め
    }
    /// <summary>
    /// L, C and R use the same values, 1 to 3, as DEF_ADVENTURE_COMMAND.COMMAND_L, COMMAND_C and
    /// COMMAND_R. NONE takes the next free number, 4.
    /// </summary>
    public class DEF_MESSAGE_POSITION
    {
        public const int CPOSITION_L = 1;
        public const int CPOSITION_C = 2;
        public const int CPOSITION_R = 3;
        public const int CPOSITION_NONE = 4;
    }
    /// <summary>
    /// Mission statuses, types, counting and update rules, categories and reward kinds.
    /// </summary>
    public class DEF_mission
    {
        // status
        public const int status_running   = 0;// ここまでは進行中
        public const int status_cleared   = 1;// クリア
        public const int status_received  = 2;// 受け取り後

        // type
        public const int type_normal = 0;
        public const int type_daily = 1;
        public const int type_term = 2;

        // count_type
        public const int count_type_total = 1;
        public const int count_type_add = 2;

        // update_type
        public const int update_type_add = 0;	// 加算
        public const int update_type_overwrite = 1;	// 上書き

        // category
        public const int category_lesson = 0;
        public const int category_parttimejob = 1;
        public const int category_playground = 2;
        public const int category_param = 3;
        public const int category_gauge_max = 4;
        public const int category_use_gem = 5;
        public const int category_theme = 6;
        public const int category_expedition = 7;
        public const int category_building = 8;

        public const int category_specific_job = 9;
        public const int category_collect_job = 10;
        public const int category_strengthen = 11;

        public const int cateogry_review = 12;

        public const int category_sns = 13;
        public const int category_battle_sns = 14;

        public const int category_friend = 15;
        public const int category_tutorial = 16;
        public const int category_login = 17;
        public const int category_loop = 18;
        public const int category_specific_item = 19;

        public const int category_eventtheme_do = 20;
        public const int category_eventtheme_win = 21;
        public const int category_eventtheme_chain = 22;
        public const int category_eventtheme_respond = 23;
        public const int category_eventtheme_request = 24;
        public const int category_result_perfect = 25;

        public const int category_buildinglevel = 26;
        public const int category_equiplevel = 27;
        public const int category_schoollevel = 28;

        /// <summary>
        /// category_count is one more than the last category, 28 + 1 = 29, so it works as a length
        /// or loop bound for categories 0 to 28. A new category has to raise it.
        /// </summary>
        public const int category_count = 29;

        // reward_type
        public const int reward_type_item = 1;
        public const int reward_type_building = 2;
        public const int reward_type_parttimejob = 3;
        public const int reward_type_param = 4;
        public const int reward_type_job = 5;
        public const int reward_type_lesson = 6;
    }
    /// <summary>
    /// The five core parameters are 1 to 5. The personal gauges start at 1001, so the two ranges
    /// cannot collide.
    /// </summary>
    public class DEF_paramnames
    {
        public const int exercise = 1; // 体力
        public const int battle = 2; // 戦闘力
        public const int intellect = 3; // 知力
        public const int charm = 4; // 愛嬌
        public const int sociable = 5; // 社交性

        public const int karma = 1001; // 親密度
        public const int favorability = 1002; // 好感度
        public const int stress = 1003; // ストレス
        public const int tomboy = 1004; // お転婆度

        /// <summary>
        /// 180 minutes is one recovery every 3 hours.
        /// </summary>
        public const int AP_RECOVERY_INTERVAL = 180; // アクションポイント回復の分間隔
    }
    /// <summary>
    /// Part-time job ranks, special job IDs and bonus types.
    /// </summary>
    public class DEF_parttimejob
    {
        /// <summary>
        /// Ranks rise as the outcome gets worse (perfect 0, failure 2), which is the reverse of
        /// DEF_growththeme results.
        /// </summary>
        public const int rank_perfect = 0;	// 成功結果参照用
        public const int rank_success = 1;	// 成功
        public const int rank_failure = 2;	// 失敗

        /// <summary>
        /// Special part-time job IDs at 101, 200 and 999. The bonus types repeat DEF_building's
        /// values 1 and 2.
        /// </summary>
        public const int bazaar_parttmejob = 101; // フリーマーケッド
        public const int event_parttmejob = 200;	// イベント専用
        public const int tutorial_parttmejob = 999;
        public const int bonus_type_money = 1;// 収入
        public const int bonus_type_drop = 2;// アイテムドロップ率
    }

    /// <summary>
    /// Server result codes are strings, each equal to the constant's own name in lower case. A
    /// response is matched by string equality, and RC_NORMAL marks the ordinary case.
    /// </summary>
    public class DEF_RESULT_CODE
    {
        // 通信結果コード
        public const string RC_NORMAL = "rc_normal";
        public const string RC_NOT_PLAYERNAME = "rc_not_playername"; // プレイヤー名が未入力
        public const string RC_NOT_MUSUME = "rc_not_musume"; // 娘が実装されていない
        public const string RC_END_THEMEBATTLE = "rc_end_themebattle"; // イベント終了
        public const string RC_CHEER_MAX = "rc_cheer_max"; // 応援数が最大
        public const string RC_CHEER_MAX_CHARGE = "rc_cheer_max_charge"; // 応援数が最大なので、課金してね
        public const string RC_EQUIP_NOT_ENOUGH_POINT = "rc_equip_not_enough_point"; // ポイント不足
        public const string RC_EQUIP_MAX_LEVEL = "rc_equip_max_level"; // 装備強化レベル上限
        public const string RC_ITEM_MAX_AP = "rc_item_max_ap"; // AP回復量上限
        public const string RC_ITEM_NOT_CONSUME = "rc_item_not_consume"; // アイテムが誤って消費する
        public const string RC_FRIEND_REQUEST_NOT_FIND = "rc_friend_request_not_find"; // 友達募集してるプレイヤーがいない
        public const string RC_FRIEND_MAX = "rc_friend_max"; // 友達最大数
        public const string RC_FRIEND_NOT_ENTRY = "rc_friend_not_entry"; // 友達募集未登録
        public const string RC_FRIEND_DELETE_NOT_FIND = "rc_friend_delete_not_find"; // フレンド削除対象が未登録
        public const string RC_FRIEND_SEARCH_OWN = "rc_friend_search_own"; // 友達サポート検索結果に自分のが出たらレベル表示をごまかさないといけない
        public const string RC_SNS_ONCE_DAY = "rc_sns_once_day"; // SNSのイベントの会話を１日１回に制限している
        public const string RC_SNS_ONCE_MUSUME = "rc_sns_once_musume";// [ｾﾚｸｼｮﾝ直訴]担当１人につき１日１件
        public const string RC_SHOP_ITEM_MAX = "rc_shop_item_max"; // ショップへのログイン報酬追加時のアイテム上限
        public const string RC_SHOP_CANCEL = "rc_shop_cancel"; // ショップへのログイン報酬追加時のアイテムもうねーよ
        public const string RC_SHOP_END = "rc_shop_end"; // ショップへのログイン報酬追加時のアイテム販売終了
        public const string RC_SHOP_NOT_OPEN = "rc_shop_not_open"; // ショップへのログイン報酬追加時のアイテム未発売
        public const string RC_SHOP_LIMIT_COUNT = "rc_shop_limit_count"; // ショップへのログイン報酬追加時のアイテム数制限件数を超えている
        public const string RC_JOB_NOT_FIND = "rc_job_not_find"; // 職業未所持
        public const string RC_JOB_MAX = "rc_job_max"; //職業上限
        public const string RC_JOB_USE_FORMATION = "rc_job_use_formation"; //使っている職業は返さない
        /// <summary>
        /// Two separate too-old codes, one for the app and one for the client data.
        /// </summary>
        public const string RC_APP_TOO_OLD = "rc_app_too_old";// バージョンが古い
        public const string RC_DATA_TOO_OLD = "rc_data_too_old";// クライアントバージョンが古い
        //シリアルコード
        public const string RC_SERIAL_CODE_NOTFOUND = "rc_serial_code_notfound";
        /// <summary>
        /// The serial-code and invite-code results share the rc_ prefix and the name-in-lower-case
        /// pattern.
        /// </summary>
        public const string RC_SERIAL_CODE_END = "rc_serial_code_end";
        public const string RC_SERIAL_CODE_USED = "rc_serial_code_used";
        //招待コード
        public const string RC_INVITE_CODE_NOTFOUND = "rc_invite_code_notfound";
        // ログインエラー
        public const string RC_SESSION_MULTIPLE_LOGIN = "rc_session_multiple_login";
        public const string RC_MAINTENANCE = "rc_maintenance";// メンテナンス中
        public const string RC_NOT_LOGIN = "rc_not_login";// セッションが切れている
        // 応援イベント
        public const string RC_END_EVENT = "rc_end_event"; // 応援イベント期間外
        public const string RC_EVENT_NOT_ENOUGH_MONEY = "rc_event_not_enough_money";// 費用足りない
    }
    /// <summary>
    /// Schedule types run 1 to 14 with no gaps. MUSUME_LAST_DAY (16) is a day count placed in the
    /// same class, not a type code.
    /// </summary>
    public class DEF_schedule
    {
        public const int type_turnstart = 1;
        public const int type_town_a = 2;
        public const int type_town_job = 3;
        public const int type_town_b = 4;
        public const int type_training = 5;
        public const int type_building = 6;
        public const int type_exam_start = 7;
        public const int type_exam_perfect = 8;
        public const int type_exam_win = 9;
        public const int type_exam_lose = 10;
        public const int type_add_advance = 11;
        public const int type_add_exam = 12;
        public const int type_add_lesson = 13;
        public const int type_branch_route = 14;
        public const int MUSUME_LAST_DAY = 16;
    }
    /// <summary>
    /// Serial types 1 to 3.
    /// </summary>
    public class DEF_serialversion
    {
        public const int type_onetime = 1;
        public const int type_common = 2;
        public const int type_onetime_reward = 3;
    }
    /// <summary>
    /// Only two shop kinds.
    /// </summary>
    public class DEF_shop
    {
        public const int shop_ap = 1;
        public const int shop_continue = 2;
    }
    /// <summary>
    /// Talk stage types 1 to 3 are consecutive. The theme battle and job-diag entries stand apart
    /// at 99 and 999.
    /// </summary>
    public class DEF_talkstage
    {
        public const int type_house = 1;
        public const int type_turnend = 2;
        public const int type_graduate = 3;
        public const int type_themebattle = 99;
        public const int type_jobdiag = 999;
    }

    /// <summary>
    /// Training categories 0 to 4, then difficulties in steps of ten from 10 to 50.
    /// </summary>
    public class DEF_training
    {
        public const int category_normal = 0;
        public const int category_rival = 1;
        public const int category_splesson = 2;
        public const int category_day = 3;
        public const int category_term = 4;
        /// <summary>
        /// Difficulty is its rank times ten, so hard, the third level, is 3 × 10 = 30.
        /// </summary>
        public const int difficulty_easy = 10;
        public const int difficulty_normal = 20;
        public const int difficulty_hard = 30;
        public const int difficulty_veryhard = 40;
        public const int difficulty_special = 50;
        // 布石む〜すめの宝石を算出するのに使用
        public const int GEM_DIVIDE = 10;
    }
    /// <summary>
    /// Tutorial step limits and the fixed IDs the tutorial uses for part-time jobs, gacha and
    /// training.
    /// </summary>
    public class DEF_TUTORIAL
    {
        public const int END_STEP = 26; // チュートリアル終了ステップ
        public const int END_STEP_FES = 9999; // チュートリアル終了ステップ

        /// <summary>
        /// Level n success is 900 + n for levels 1 to 4. Level 5 uses 0.
        /// </summary>
        public const int PARTTIMEJOB_ID_SUCCESS_1 = 901; // レベル1成功
        public const int PARTTIMEJOB_ID_SUCCESS_2 = 902; // レベル2成功
        public const int PARTTIMEJOB_ID_SUCCESS_3 = 903; // レベル3成功
        public const int PARTTIMEJOB_ID_SUCCESS_4 = 904; // レベル4成功
        public const int PARTTIMEJOB_ID_SUCCESS_5 = 0; // レベル5成功
        /// <summary>
        /// Drop IDs match the success IDs for levels 2 to 4. Levels 1 and 5 use 0.
        /// </summary>
        public const int PARTTIMEJOB_ID_DROP_1 = 0; // レベル1落下
        public const int PARTTIMEJOB_ID_DROP_2 = 902; // レベル2落下
        public const int PARTTIMEJOB_ID_DROP_3 = 903; // レベル3落下
        public const int PARTTIMEJOB_ID_DROP_4 = 904; // レベル4落下
        public const int PARTTIMEJOB_ID_DROP_5 = 0; // レベル5落下

        public const int GACHA_ID_1 = 9999; // チュートリアル1st

        /// <summary>
        /// Training IDs 901 to 903 have the same numbers as the part-time job IDs above but belong
        /// to a different table.
        /// </summary>
        public const int TRAINING_ID_1 = 901; // チュートリアル1st
        public const int TRAINING_ID_2 = 902; // チュートリアル2nd
        public const int TRAINING_ID_3 = 903; // チュートリアル2nd失敗

        public const string MUSUME_NAME = "繝峨Ο繧ｷ繝ｼ";
    }
    /// <summary>
    /// Item-receipt steps, numbered 1 to 5.
    /// </summary>
    public class DEF_tutorial_getitem
    {
        public const int ID_GET_ITEM_1 = 1;	// ビジュアルミット画面
        public const int ID_GET_ITEM_2 = 2;	// 所持アイテム画面
        public const int ID_GET_ITEM_3 = 3;	// フレンド画面
        public const int ID_GET_ITEM_4 = 4;	// 職業画面
        public const int ID_GET_ITEM_5 = 5;	// パズルアイテム画面
    }
}
