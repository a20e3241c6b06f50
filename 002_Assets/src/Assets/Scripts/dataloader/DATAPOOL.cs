/// <summary>
/// サーバ応答(result)を jsonrpc_client がフィールド名でマッピングするデータの置き場
/// </summary>
public class DATAPOOL : IDataPool
{
	/// <summary>
	/// Static but not readonly, so the instance can be replaced. The puzzle and tutorial code read
	/// DATAPOOL.root each time they need a field, so they see whichever instance is current at that
	/// moment.
	/// </summary>
	public static DATAPOOL						root = new DATAPOOL();

	// セッション
	public string								appver;
	public string								dataver;
	public string								uid;
	public string								sid;
	public staticdata.result_code				result_code;

	// ユーザー
	public int									mbga_user_grade;
	public userdata_t							userdata;
	public purchase_t							purchase;

	// スタティックデータ(staticdata/enumerate)
	public staticdata.announcelist[]			sd_announcelist;
	public staticdata.autoselectname[]			sd_autoselectname;
	public staticdata.battleability[]			sd_battleability;
	public staticdata.building[]				sd_building;
	public staticdata.buildinglevel[]			sd_buildinglevel;
	public staticdata.character[]				sd_character;
	public staticdata.equip[]					sd_equip;
	public staticdata.equiplevel[]				sd_equiplevel;
	public staticdata.eventcheckpointreward[]	sd_eventcheckpointreward;
	public staticdata.eventpointreward[]		sd_eventpointreward;
	public staticdata.eventstampreward[]		sd_eventstampreward;
	public staticdata.eventtheme[]				sd_eventtheme;
	public staticdata.feedmessage[]				sd_feedmessage;
	public staticdata.friendsupport[]			sd_friendsupport;
	public staticdata.gacha[]					sd_gacha;
	public staticdata.gem[]						sd_gem;
	public staticdata.gemChangeRate[]			sd_gemChangeRate;
	public staticdata.grouprankingreward[]		sd_grouprankingreward;
	public staticdata.growthTheme[]				sd_growthTheme;
	public staticdata.vhshelp[]					sd_help;
	public staticdata.invitebonusdata[]			sd_invitebonusdata;
	public staticdata.inviteserial[]			sd_inviteserial;
	public staticdata.item[]					sd_item;
	public staticdata.job[]						sd_job;
	public staticdata.jobendtext[]				sd_jobendtext;
	public staticdata.joblevel[]				sd_joblevel;
	public staticdata.loginbonus[]				sd_login_bonus;
	public staticdata.mysteryGemEvent[]			sd_mysteryGemEvent;
	public staticdata.npc[]						sd_npc;
	public staticdata.npcList[]					sd_npcList;
	public staticdata.parts[]					sd_parts;
	public staticdata.parttimejob[]				sd_parttimejob;
	public staticdata.schoollevel[]				sd_schoollevel;
	public staticdata.training[]				sd_training;

	// 各リクエストの結果
	public achievement_enum_result_t			achievement_enum_result;
	public achievement_get_result_t				achievement_get_result;
	public alphadebug_t							alphadebug;
	public building_enum_result_t				building_enum_result;
	public cheer_accept_result_t				cheer_accept_result;
	public cheer_enum_result_t					cheer_enum_result;
	public costume_sale_result_t				costume_sale_result;
	public equip_grow_result_t					equip_grow_result;
	public event_formation_param_t				event_formation_param;
	public eventbattle_result_t					eventbattle_result;
	public friend_enum_result_t					friend_enum_result;
	public friend_info_result_t					friend_info_result;
	public friend_search_result_t				friend_search_result;
	public friend_suggestion_result_t			friend_suggestion_result;
	public gacha_enum_result_t					gacha_enum_result;
	public gacha_exec_result_t					gacha_exec_result;
	public int[]								girl_id_enum_result;
	public invite_enum_result_t					invite_enum_result;
	public item_skill_sale_result_t				item_skill_sale_result;
	public job_map_result_t[]					job_map_result;
	public job_musume_grow_result_t				job_musume_grow_result;
	public job_musume_sale_result_t				job_musume_sale_result;
	public library_enum_result_t				library_enum_result;
	public matchingevent_result_t				matchingevent_result;
	public matchingquest_result_t				matchingquest_result;
	public staticdata.job						musume_jobdiag;
	public parttimejob_enum_result_t			parttimejob_enum_result;
	public parttimejob_exec_result_t			parttimejob_exec_result;
	public presentbox_enum_result_t				presentbox_enum_result;
	public presentbox_get_result_t				presentbox_get_result;
	public puzzle_start_info_t					puzzle_start_info;
	/// <summary>
	/// vhs_ScreenPuzzle.OnNetworkResult reads this right after a successful lesson commit and
	/// stores it as vhs_DataTraining.root.effectInfo for the result screen.
	/// </summary>
	public puzzle_effect_info_t				puzzle_effect_info;
	public questbattle_result_t					questbattle_result;
	public adventuredata_t[]					raw_adventuredata;
	public serial_enum_result_t					serial_enum_result;
	public shop_enum_result_t					shop_enum_result;
	/// <summary>
	/// vhs_TutorialController.PlayGuide looks up a guide adventure through vhs_DataPool only when
	/// this is non-null; otherwise it fetches that single adventure from the server.
	/// </summary>
	public talkdata_bulk_t[]					talkdata_bulk;
	public themebattle_event_enum_result_t		themebattle_event_enum_result;
	public themebattle_event_info_result_t		themebattle_event_info_result;
	public themebattle_event_ranking_result_t	themebattle_event_ranking_result;
	public themebattle_quest_enum_result_t		themebattle_quest_enum_result;
	public themebattle_ranking_reward_result_t	themebattle_ranking_reward_result;
	public themebattle_turn_enum_result_t		themebattle_turn_enum_result;
	public turnbattle_result_t					turnbattle_result;
	public user_grade_result_t					user_grade_result;
}
