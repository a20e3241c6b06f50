/*
 * Declares field-only classes, each implementing IDataPool, that nest into larger result records.
 * Top-level types such as shop_enum_result_t or eventbattle_result_t hold arrays and single
 * instances of smaller types from this file. They also hold table classes from the staticdata
 * namespace, reached through the staticdata. prefix. None of the types has methods, constructors
 * or static state, so nothing here sets an order of use or checks a value. Every field is public
 * and starts at the C# default until something assigns it: 0 for numbers, null for strings, arrays
 * and nested objects.
 */
using System;
using LitJson;

/*==============================================================================*/
/*== Server Status =============================================================*/
/*==============================================================================*/

/// <summary>
/// サーバステータス取得(server_stamp)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class server_stamp_result_t : IDataPool
{
	/// <summary>
	/// An unassigned int reads as 0, so this type alone cannot tell a zero stamp from a missing
	/// one.
	/// </summary>
	public int stamp;
}

/*==============================================================================*/
/*== Point Shop ================================================================*/
/*==============================================================================*/

/// <summary>
/// ポイント交換所(shop_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class shop_enum_result_t : IDataPool
{
	/// <summary>
	/// shop_found and pointshop_found hold staticdata.shop and staticdata.pointshop rows, while the
	/// two count arrays use their own types. No field links a count entry to a row, so any pairing
	/// is done by comparing ID values outside these classes. Any of the four arrays is null when
	/// unset.
	/// </summary>
	public staticdata.shop[]		shop_found;
	public shop_count_t[]		shop_count;
	public staticdata.pointshop[]	pointshop_found;
	public pointshop_count_t[]	pointshop_count;
}

/// <summary>
/// limit_countのあるアイテムに対する，利用済み回数(shop_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class shop_count_t : IDataPool
{
	/// <summary>
	/// shop_count_t and pointshop_count_t declare the same two fields but are distinct classes, so
	/// one cannot be assigned where the other is expected without copying the values across.
	/// </summary>
	public int ID;
	public int count;
}

/// <summary>
/// limit_countのあるアイテムに対する，利用済み回数(pointshop_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class pointshop_count_t : IDataPool
{
	public int ID;
	public int count;
}

/// <summary>
/// ポイント交換(shop_trade)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class shop_trade_result_t : IDataPool
{
	/// <summary>
	/// result_item is null until assigned and may also hold zero entries, so readers need both
	/// checks before indexing it.
	/// </summary>
	public result_exchange_item_t[]	result_item;
	public int					trade_item_id;
	/// <summary>
	/// trade_point and now_point are independent ints that the class never relates. A pair such as
	/// trade_point 100 and now_point 500 is consistent only if whoever fills the record makes it
	/// so.
	/// </summary>
	public int					trade_point;
	public int					now_point;
}

/// <summary>
/// ポイント交換(shop_trade)でプレイヤが得た商品のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class result_exchange_item_t : IDataPool
{
	public int	item_id;		//!< 交換で得た商品のポイント交換IDのテーブルID
	public int	num;			//!< 得た数
}

/*==============================================================================*/
/*== SNS =======================================================================*/
/*==============================================================================*/
/// <summary>
/// SNSのアプリコールの開始時(sns_ap)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class sns_ap_result_t : IDataPool
{
	public int sns_stamp;
}

/// <summary>
/// SNSの参加の開始処理(sns_job)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class sns_job_result_t : IDataPool
{
	public int sns_job_stamp;
}

/// <summary>
/// アイテム入手処理(item_get)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class item_get_result_t : IDataPool
{
	/// <summary>
	/// get_item and get_item_num are two single ints rather than arrays, so one record carries
	/// exactly one id-and-count pair.
	/// </summary>
	public int get_item;
	public int get_item_num;
}
/*==============================================================================*/
/*== Debug =====================================================================*/
/*==============================================================================*/

/// <summary>
/// アルファテスト用デバッグ機能（ゲームの始め方、ジョブ進んでいるか）
/// </summary>
public class alphadebug_t : IDataPool
{
	/// <summary>
	/// The comment speaks of TRUE and FALSE, but the field is an int, not a bool. C# will not
	/// accept it directly as an if condition, so tests must compare it with a number.
	/// </summary>
	public int	job_is;				//!< [Out] デバッグデータがあるのでTRUE/ないのでFALSEが戻る．
}
/*==============================================================================*/
/*== TV =============================================================*/
/*==============================================================================*/
/// <summary>
/// 会話データ詳細
/// </summary>
public class adventuredata_t : IDataPool
{
	/// <summary>
	/// cmd and ID are plain ints with no enum, so any value passes through unchecked. The nested
	/// message and select objects stay null when absent.
	/// </summary>
	public	int					cmd;
	public	int					ID;
	public	string				param;
	public	string				label;
	public	adventure_message_t	message;
	public	adventure_select_t	select;
    public  array_string_int    values;
}

/// <summary>
/// 会話message
/// </summary>
public class adventure_message_t : IDataPool
{
	public	int					position;
	public	string				name;
	public	string				message;
	public	string				voice;
}

/// <summary>
/// 会話select
/// </summary>
public class adventure_select_t : IDataPool
{
	/// <summary>
	/// num and msg are both string[] rather than int[], so even numeric-looking entries need
	/// parsing before arithmetic. Nothing here keeps the two arrays the same length.
	/// </summary>
	public	string[]    	 	num;
	public	string[]    	 	msg;
}

/// <summary>
/// Pairs an int id with an array of adventuredata_t entries and keeps them in array order; the type
/// itself does no sorting or lookup.
/// </summary>
public class talkdata_bulk_t : IDataPool
{
	public	int			id;
	public	adventuredata_t[]			data;
}
/*============================================================*/
/*== Event Battle  ==========================================*/
/*============================================================*/
public class eventbattle_result_t : IDataPool
{
	/// <summary>
	/// eventbattle_result_t, questbattle_result_t and turnbattle_result_t declare the same six
	/// leading fields but share no base class. Code reading results from all three must handle each
	/// type separately, and a change to one layout is not carried to the others.
	/// </summary>
	public	themebattle_t		battle_result;					//バトル結果
	public	ability_result_t[]	ability_result;					//本人能力バトル結果
	/// <summary>
	/// battle_ability_t fills all four ability lists here and in the other two battle result
	/// classes, so adding a field to it changes every one of those shapes.
	/// </summary>
	public	battle_ability_t[]	battle_ability;					//本人強化結果
	public	battle_ability_t[]	other_ability;					//本人特技結果
	public	battle_ability_t[]	rival_battle_ability;			//ライバル強化結果
	public	battle_ability_t[]	rival_other_ability;			//ライバル特技結果
	public	battle_rewards_t[]	battle_rewards;					//バトル報酬(初回のみ)
	/// <summary>
	/// eventpoint_rewards_t is also used by themebattle_ranking_reward_result_t, so edits to it
	/// affect both results.
	/// </summary>
	public	eventpoint_rewards_t[]	eventpoint_rewards;			//EventPoint データ(初回のみ)
	/// <summary>
	/// add_win_point, bonus_win_point and bonus_money are stored separately. The class sums
	/// nothing, so a total such as 30 plus a 10 bonus giving 40 has to be computed by the reader.
	/// </summary>
	public	int					add_win_point;					//加算勝利ポイント
	public	int					bonus_win_point;				//ボーナス加算勝利ポイント
	public	int					bonus_money;					//ボーナス獲得賞金
}

/// <summary>
/// Holds one item id and count per entry, the same pair shape as result_exchange_item_t, yet the
/// types are distinct and not interchangeable.
/// </summary>
public class battle_rewards_t : IDataPool
{
	public	int		item_id;
	public	int		num;
}

public class eventpoint_rewards_t : IDataPool
{
	public	int		needpoint;
	public	int		item_id;
	public	int		num;
	/// <summary>
	/// message is the only field that sets this type apart from the bare item id and count of
	/// battle_rewards_t.
	/// </summary>
	public	string	message;
}
/*============================================================*/
/*== Event    ================================================*/
/*============================================================*/
/// <summary>
/// イベント戦情報(themebattle_event_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_event_enum_result_t : IDataPool
{
	public	staticdata.eventtheme		eventTheme_found;				//マスタ:イベントテーマ
	public	next_info_t		next_info;							//次回開催情報
	/// <summary>
	/// event_status is an int rather than an enum, so values outside the four listed in its comment
	/// are accepted. Fields noted as present only during the event keep their 0 or null defaults
	/// whenever the sender leaves them out.
	/// </summary>
	public	int				event_status;						//対象イベントの状態IDNone = 0	//	開催前  = 1	//	開催中  = 2	//	終了    = 3
	public	staticdata.npc			vacancy_npc;						//欠員時に登場するNPC
	public	staticdata.eventthemeslot sd_battle_slot;					//開催スロット(開催中のみ)
	/// <summary>
	/// Per its comment, the day is counted from 0: a stored 0 is shown as day 1, and a stored 2 as
	/// day 3.
	/// </summary>
	public	int				event_day_number;					//イベント中の現在日数(開催中のみ)現在日数は0開始、現在日数+1日数
	public	int				rank;								//イベント中の現在順位(開催中のみ)
	/// <summary>
	/// group_info may be null or empty. Its entries share uid, name and leader_job_id with
	/// group_ranking_info_t, but the two classes are distinct.
	/// </summary>
	public	group_info_t[]	group_info;							//対戦グループ情報(開催中のみ)
	public	int				win_point;							//プレイヤーの現在の獲得ポイント(開催中のみ)
	public	int				cheer_num;							//プレイヤーの現在の応援回数(開催中のみ)
	public	int				cheer_battlebonus;					//プレイヤーの現在の応援ボーナス(開催中のみ)
	/// <summary>
	/// playback and previous_playback use the same playback_t type, which
	/// themebattle_quest_enum_result_t also uses for its playback field.
	/// </summary>
	public	playback_t		playback;							//会場再生
	public	playback_t		previous_playback;					//再生
}

/// <summary>
/// イベント戦情報の内，大会情報のデータ構造を表現するクラス．
/// </summary>
public class next_info_t : IDataPool
{
	public	int		ID;				//マスタ:プレイバック
	public	int		phase;			//フェイズ
	public	string	theme_name;	//テーマ名
	/// <summary>
	/// begin and end are int here, unlike the long begin and end of the staticdata tables, so they
	/// cannot hold values above 2,147,483,647.
	/// </summary>
	public	int		begin;			//大会開始日
	public	int		end;			//大会終了日
}

/// <summary>
/// イベント戦情報の内，プレイバックのデータ構造を表現するクラス．
/// </summary>
public class playback_t : IDataPool
{
	public	int		ID;					//マスタ:プレイバック
	/// <summary>
	/// The same int limit of 2,147,483,647 bounds both playback times, which are stored as
	/// seconds-based Unix times per the comments.
	/// </summary>
	public	int		begin_playback;		//再生開始(UNIXタイム)
	public	int		end_playback;		//再生終了(UNIXタイム)
}

/// <summary>
/// イベント戦情報の内，対戦グループのデータ構造を表現するクラス．
/// </summary>
public class group_info_t : IDataPool
{
	public	string	uid;					//プレイヤID
	public	string	name;					//プレイヤ名
	public	int		level;					//プレイヤレベル
	public	string	leader_musume_name;	//リーダー娘名
	public	int		leader_job_id;				//リーダー娘ジョブID
}

/// <summary>
/// ランキング報酬(themebattle_ranking_reward)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_ranking_reward_result_t : IDataPool
{
	/// <summary>
	/// rewards and eventpoint_rewards are separate arrays, and either is null when the sender omits
	/// it.
	/// </summary>
	public	reward_t[]	rewards;						//優勝報酬
	public	eventpoint_rewards_t[]	eventpoint_rewards;	//EventPoint データ(初回のみ)
	public	int			rank;							//順位
	public	int			win_point;						//獲得ポイント
}
/*============================================================*/
/*== Event Info =============================================*/
/*============================================================*/
/// <summary>
/// イベント情報(themebattle_event_info)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_event_info_result_t : IDataPool
{
	public	staticdata.eventtheme		eventTheme_found;					//マスタ:イベントテーマ
	/// <summary>
	/// Holds an array of eventthemeslot rows, whereas themebattle_event_enum_result_t carries a
	/// single slot in sd_battle_slot.
	/// </summary>
	public	staticdata.eventthemeslot[]	eventThemeSlot_found;				//マスタ:イベントスロットが配列で複数件返ってくる
}
/*============================================================*/
/*== Event Join ===============================================*/
/*============================================================*/
/// <summary>
/// イベント戦エントリー(themebattle_event_join)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_event_join_t : IDataPool
{
	public	int		group_id;	//マスタ:イベントスロット
}
/*============================================================*/
/*== Event Download ==========================================*/
/*============================================================*/
/// <summary>
/// イベント戦(matchingevent)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class matchingevent_result_t : IDataPool
{
	public	event_matching_t[]	battle_matching_info;
}

/// <summary>
/// イベント戦(matchingevent)のレスポンス内のイベント戦の対戦者のデータ構造を表現するクラス．
/// </summary>
public class event_matching_t : IDataPool
{
	public	string				rival_uid;		//	プレイヤID
	public	string				rival_name;		//	プレイヤ名
	public	int					rival_level;	//	プレイヤレベル
	/// <summary>
	/// The five jobs and their five image and parts-type lists are declared field by field instead
	/// of as arrays, so any loop over them must name each field. -1 is the only sentinel the
	/// comments give.
	/// </summary>
	public	int					rival_job1;		//	育成ジョブ1		※クリアしてないと-1で返る
	public	int					rival_job2;		//	育成ジョブ2		※クリアしてないと-1で返る
	public	int					rival_job3;		//	育成ジョブ3		※クリアしてないと-1で返る
	public	int					rival_job4;		//	育成ジョブ4		※クリアしてないと-1で返る
	public	int					rival_job5;		//	育成ジョブ5		※クリアしてないと-1で返る
	public	string[]			rival_image1;	//	育成ジョブ1(ハダカ)
	/// <summary>
	/// The rival_partstype fields are string[], while partstype in the staticdata job, equip, npc,
	/// parttimejob and playground tables is int[], so comparing them needs a conversion.
	/// </summary>
	public	string[]			rival_partstype1;//	育成ジョブ1(パーツタイプ)
	public	string[]			rival_image2;	//	育成ジョブ2(ハダカ)
	public	string[]			rival_partstype2;//	育成ジョブ2(パーツタイプ)
	public	string[]			rival_image3;	//	育成ジョブ3(ハダカ)
	public	string[]			rival_partstype3;//	育成ジョブ3(パーツタイプ)
	public	string[]			rival_image4;	//	育成ジョブ4(ハダカ)
	public	string[]			rival_partstype4;//	育成ジョブ4(パーツタイプ)
	public	string[]			rival_image5;	//	育成ジョブ5(ハダカ)
	public	string[]			rival_partstype5;//	育成ジョブ5(パーツタイプ)
}
/*============================================================*/
/*== Event Ranking ===========================================*/
/*============================================================*/
/// <summary>
/// イベント戦勝者情報(themebattle_event_ranking)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_event_ranking_result_t : IDataPool
{
	public	group_ranking_info_t[]	group_ranking_info;		//ランキング情報
}

/// <summary>
/// イベント戦勝者情報(themebattle_event_ranking)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class group_ranking_info_t : IDataPool
{
	public	string	uid;					//	プレイヤID
	public	string	name;					//	プレイヤ名
	public	int		win_point;				//獲得ポイント
	public	int		leader_job_id;				//	ジョブID(トップ)
	/// <summary>
	/// The friend_status values listed in the comment are kept as a plain int with no enum, so an
	/// unlisted value is not rejected.
	/// </summary>
	public	int		friend_status;			//フレンド状態{0.非フレンド 1.フレンド申請中 10.フレンド申請されている 100.フレンド}
}
/*============================================================*/
/*== Quest Battle  ==========================================*/
/*============================================================*/
/// <summary>
/// クエストバトル(questbattle_result)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class questbattle_result_t : IDataPool
{
	public	themebattle_t		battle_result;				//バトル結果
	public	ability_result_t[]	ability_result;				//本人能力バトル結果
	public	battle_ability_t[]	battle_ability;				//本人強化結果
	public	battle_ability_t[]	other_ability;				//本人特技結果
	public	battle_ability_t[]	rival_battle_ability;		//ライバル強化結果
	public	battle_ability_t[]	rival_other_ability;		//ライバル特技結果
	/// <summary>
	/// apreward_t is a different type from staticdata.apreward. The two share the names reward_id
	/// and reward_num but cannot be assigned to each other.
	/// </summary>
	public	apreward_t[]		apreward;					//ランキング報酬(初回のみ)
}

/// <summary>
/// クエストバトル報酬(questbattle_result)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class apreward_t : IDataPool
{
	public	int	reward_id;	//	報酬ID(アイテムID)
	public	int	reward_num;	//	報酬数
}
/*============================================================*/
/*== Quest   ================================================*/
/*============================================================*/
/// <summary>
/// クエスト戦情報(themebattle_quest_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_quest_enum_result_t : IDataPool
{
	public	staticdata.apcampaign		apcampaign_found;	//マスタ:クエストキャンペーン
	/// <summary>
	/// apreward_found is an array of rows, while next_apreward is one row of the same
	/// staticdata.apreward type. The class does not link the two.
	/// </summary>
	public	staticdata.apreward[]		apreward_found;		//マスタ:報酬
	public	questrecord_t		record;				//クエスト情報
	public	staticdata.apreward		next_apreward;		//次回報酬
	public	playback_t			playback;			//会場再生
	public	event_jobst_t		event_jobst;		//イベントオープン情報
	public	ap_achievement_t	ap_achievement;		//クエスト達成情報
}

/// <summary>
/// クエスト戦情報(themebattle_quest_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class event_jobst_t : IDataPool
{
	public	int		ID;				//Index
	public	int		character_id;	//クエスト出演者:マスタ:キャラ
	/// <summary>
	/// jobst and visible both use 0 for the first state named in their comments. A field left unset
	/// therefore reads exactly like that state.
	/// </summary>
	public	int		jobst;			//クエスト開催フラグ(0:開催中 1:Coming Soon)
	public	int		visible;		//Coming ＆ Soon表示(0:表示 1:非表示 ※Coming Soon開催期間分(最大7日間)を配信)
}

/// <summary>
/// クエスト戦情報(themebattle_quest_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class ap_achievement_t : IDataPool
{
	public	int		ID;			//マスタ:クエストキャンペーンID
	public	int		clear_point;	//クリアポイント
}
/*============================================================*/
/*== Matching  ===============================================*/
/*============================================================*/
/// <summary>
/// クエスト戦対戦者情報(matchingquest)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class matchingquest_result_t : IDataPool
{
	public	staticdata.growthTheme		growthTheme_found;
	/// <summary>
	/// npc_data is a single object here, whereas themebattle_turn_enum_result_t holds an array of
	/// the same themebattle_npc_data_t type.
	/// </summary>
	public	themebattle_npc_data_t			npc_data;
}
/*============================================================*/
/*== Turn Battle  ====================================*/
/*============================================================*/
/// <summary>
/// 非リアルタイム戦バトル(turnbattle_result)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class turnbattle_result_t : IDataPool
{
	public	themebattle_t		battle_result;					//バトル結果
	public	ability_result_t[]	ability_result;					//本人能力バトル結果
	public	battle_ability_t[]	battle_ability;					//本人強化結果
	public	battle_ability_t[]	other_ability;					//本人特技結果
	public	battle_ability_t[]	rival_battle_ability;			//ライバル強化結果
	public	battle_ability_t[]	rival_other_ability;			//ライバル特技結果
	/// <summary>
	/// The other two battle result classes end with reward fields; this one instead ends with a
	/// single talk event object, which is null when absent.
	/// </summary>
	public	battle_talkevent_t	battle_talkevent;				//会話データ
}

/// <summary>
/// 非リアルタイム戦バトル(turnbattle_result)のレスポンスの能力のデータ構造を表現するクラス．
/// </summary>
public class battle_ability_t : IDataPool
{
	/// <summary>
	/// musume_unique is a string while ability_id is an int, so matching an entry to its owner
	/// compares strings.
	/// </summary>
	public	string		musume_unique;					//本人特技が発動したユーザーの種
	public	int			ability_id;						//本人特技
}

/// <summary>
/// 非リアルタイム戦バトル(turnbattle_result)のレスポンスの会話データのデータ構造を表現するクラス．
/// </summary>
public class battle_talkevent_t : IDataPool
{
	public	int			type;					//1=勝利会話 2=敗北会話 3=失格会話
	public	int			talk_id;				//会話数ID
	/// <summary>
	/// turn and life stay at the default 0 when a judge defeat leaves them unset, per their
	/// comments, so that case reads like a real zero.
	/// </summary>
	public	int			turn;					//行動　ジャッジで敗北した時は未設定
	public	int			life;					//ライフ　ジャッジで敗北した時：未設定
	public	int			flag;					//　0:未条件会話がなかった場合　1:勝利条件会話がなかった場合　2:敗北条件会話がなかった場合　3:失格条件会話がなかった場合
}
/*============================================================*/
/*== Turn ===========================================*/
/*============================================================*/
/// <summary>
/// 非リアルタイム戦情報(themebattle_turn_enum)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class themebattle_turn_enum_result_t : IDataPool
{
	/// <summary>
	/// growthTheme_found and growth_npc_data are separate arrays. Nothing in the class keeps their
	/// lengths equal or their orders matched.
	/// </summary>
	public	staticdata.growthTheme[]			growthTheme_found;		//マスタ:非リアルタイム戦
	public	themebattle_npc_data_t[]	growth_npc_data;		//対戦情報
}
/*============================================================*/
/*== Matching  ===============================================*/
/*============================================================*/
/// <summary>
/// 非リアルタイム戦対戦者情報(matchingturn)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class matchingturn_result_t : IDataPool
{
	public	themebattle_t				battle_info;				//対戦情報
}

/*============================================================*/
/*== Transfer ===============================================*/
/*============================================================*/
/// <summary>
/// データ引き継ぎコード発行情報のデータ構造を表現するクラス．
/// </summary>
public class transfer_passcodeissue_result_t : IDataPool
{
	public	string				transfer_id;				//引き継ぎコードができる→"7+4" 引継コードができない→""
	public	string				transfer_code;				//引き継ぎを行うと →シリアルID「-」 XXXXXXXX「-」 yymmddhhmm
}
/*============================================================*/
/*== Settings ==============================================*/
/*============================================================*/
/// <summary>
/// ユーザレート情報のデータ構造を表現するクラス．
/// </summary>
public class user_grade_result_t : IDataPool
{
	/// <summary>
	/// No ratio is stored. If one is derived from these counts, 6 wins and 2 losses give 6 / (6 +
	/// 2) = 0.75, while 0 wins and 0 losses leave nothing to divide by.
	/// </summary>
	public	int		growth_total_win;	//勝数
	public	int		growth_total_lose;	//敗数
	
	public	int		event_total_win;	//勝数
	public	int		event_total_lose;	//敗数

	/// <summary>
	/// max_rank and max_win_point are nested objects, each pairing a theme_name with one number,
	/// and both stay null if absent.
	/// </summary>
	public	max_rank_t		max_rank;

	public	max_win_point_t	max_win_point;

	public	int		max_score;		//最高スコア
}

public class max_rank_t : IDataPool
{
	public	string	theme_name;
	public	int		rank;
}

public class max_win_point_t : IDataPool
{
	public	string	theme_name;
	public	int		win_point;
}
/*============================================================*/
/*== Info  ===============================================*/
/*============================================================*/
/// <summary>
/// 情報(info)のレスポンスのデータ構造を表現するクラス．
/// </summary>
public class info_result_t : IDataPool
{
	/// <summary>
	/// news holds staticdata.info rows. news_view_time is a single int stored beside them and is
	/// not tied to any one row.
	/// </summary>
	public	staticdata.info[]		news;
	public	int			news_view_time;
}

/* ================================================================================*/
/*  ============================================================================== */
/*  リクエストマップに含まれるデータ構造															 */
/*  ============================================================================== */
/* ================================================================================*/
public class townmapevent_t : IDataPool
{
	/// <summary>
	/// house_talks and turnend_talk share the house_talk_info type, so changing that class changes
	/// both fields.
	/// </summary>
	public	house_talk_info				house_talks;	//内部カウントで処理
	public	house_talk_info				turnend_talk;	//内部カウントで処理
	public	int				graduate;
	public	int				themebattles_phase;
	public	int				has_cheer_request;
	/// <summary>
	/// themebattle_next and themebattle_current share next_t_b_t, whose start_turn and end_turn are
	/// ints with no check that start_turn does not exceed end_turn.
	/// </summary>
	public	next_t_b_t		themebattle_next;
	public	next_t_b_t		themebattle_current;
}

public class next_t_b_t : IDataPool
{
	public	int				phase;
	public	int				start_turn;
	public	int				end_turn;
}

public class house_talk_info : IDataPool
{
	public	int				s;				//開始トークの番号
	public	int				e;				//終了トークの番号
	public	int				v;				//開始トークIDとVER一致 = 設定
	public	int				k;				//終了トークIDとVER一致 = 設定
}
