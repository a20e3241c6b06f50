/* ================================================================================*/
/*  ============================================================================== */
/*  [staticdata] ザ テーブルの、クラス定義														 */
/*  ============================================================================== */
/* ================================================================================*/

using LitJson;

namespace staticdata {
	/* ================================================================================*/
	/*  ============================================================================== */
	/*  [staticdata] ザ テーブルの、クラス定義														 */
	/*  ============================================================================== */
	/* ================================================================================*/
	public class announcelist : IDataPool
	{
		/// <summary>
		/// The ints adventure, gachalist_link and link_id sit beside the string link_url, so one
		/// row can carry several link fields at once; the class does not choose between them.
		/// </summary>
		public	int			adventure;
		public	string		banner;
		/// <summary>
		/// begin and end are long, as in every table here that has both fields, so they can exceed
		/// int range, unlike the int begin and end of next_info_t.
		/// </summary>
		public	long		begin;
		public	long		end;
		public	int			gachalist_link;
		public	int			ID;
		public	int			link_id;
		public	string		link_url;
		public	int			sortid;
		public	string		text;
		public	string		tips;
		public	string		title;
	}
	public class apcampaign : IDataPool
	{
		/// <summary>
		/// apcampaign points at other rows only through int ids such as building_id, event_id and
		/// growththeme_id. It holds no object references, so each lookup goes through the target
		/// table's ID.
		/// </summary>
		public	int			adventure_id;
		public	long		begin;
		public	int			building_id;
		public	long		end;
		public	int			event_id;
		public	string		gacha_banner;
		public	int			gacha_link;
		/// <summary>
		/// gra_id is a string here and in eventtheme but an int in item, pointshop and shop, so the
		/// same name cannot be compared across tables without conversion.
		/// </summary>
		public	string		gra_id;
		public	string		gra_link;
		public	int			growththeme_id;
		public	int			ID;
		public	int			job_item_id;
		public	string		text;
	}
	public class apreward : IDataPool
	{
		/// <summary>
		/// campaign_id and growththeme_id are plain ints; the row holds no reference back to an
		/// apcampaign object.
		/// </summary>
		public	int			campaign_id;
		public	int			growththeme_id;
		public	int			ID;
		public	int			reward_id;
		public	int			reward_num;
		public	int			theme_perfect;
		public	int			theme_win;
	}
	public class autoselectname : IDataPool
	{
		public	string[]	autoselect_name;
		public	int			ID;
	}
	public class battleability : IDataPool
	{
		/// <summary>
		/// battleability mixes display strings with many int values. add and lessonbonus are arrays
		/// of small classes, and either array is null when absent.
		/// </summary>
		public string			abilityeffect;
		public string			abilityicon;
		public string			abilityname;
		public int 				abilitytarget;
		public int				ability_condition;
		public int				ability_type;
		public battleability_add[]	add;
		public int				cheer_rate;
		/// <summary>
		/// compare_param_id is an int[] like compare_param in eventtheme, eventthemeslot and
		/// growthTheme, though the field names differ.
		/// </summary>
		public int[]			compare_param_id;
		public int				eventpoint_num;
		public int				eventpoint_rate;
		public int				ID;
		public int				jobid;
		public battleability_lessonbonus[]	lessonbonus;
		public int				lesson_limit_num;
		public int				moneynum;
		public int				moneyrate;
		public int				pointrate;
		public int				probability;
		public int				sns_rate;
		public int				spability;
		public int				splesson_bonus;
		public int				success_bonus;
		public string			text;
	}
	public class battleability_add : IDataPool
	{
		public int	num;
		public int	rate;
	}
	public class battleability_lessonbonus : IDataPool
	{
		/// <summary>
		/// battleability_lessonbonus wraps a single int, as do equip_add and parts_gra, so arrays
		/// of them are arrays of one-field objects, not of ints.
		/// </summary>
		public int	num;
	}
	public class building : IDataPool
	{
		public long			begin;
		public int			building_flg;
		/// <summary>
		/// building_gra is an int[] while building_gra_bg is a single int.
		/// </summary>
		public int[]		building_gra;
		public int			building_gra_bg;
		public string		building_name;
		public long			end;
		public int			guide_id;
		public string		guide_name;
		public string		guide_text;
		public int			ID;
		public int			maxlv;
		public int			unlock_id;
	}
	public class buildinglevel : IDataPool
	{
		/// <summary>
		/// buildinglevel keeps building, dropbonus, exp and moneybonus as separate int[] fields.
		/// Indexing them together assumes equal lengths, which the class does not check.
		/// </summary>
		public int[]	building;
		public int[]	dropbonus;
		public int[]	exp;
		public int		ID;
		public int[]	moneybonus;
	}
	public class character : IDataPool
	{
		/// <summary>
		/// Result texts come in small, normal and large triples for exam, festival, lesson and
		/// parttime, each with a matching _text field. A new tier would mean new fields in all four
		/// groups.
		/// </summary>
		public int[]	building_adventure;
		public string	charaname;
		public string	chara_text;
		public string	exam_result_large;
		public string	exam_result_large_text;
		public string	exam_result_normal;
		public string	exam_result_normal_text;
		public string	exam_result_small;
		public string	exam_result_small_text;
		public string	ex_lesson_text;
		/// <summary>
		/// face_graid and stand_graid are string[], whereas graID in equip, job and npc is int[].
		/// </summary>
		public string[]	face_graid;
		public string	festival_result_large;
		public string	festival_result_large_text;
		public string	festival_result_normal;
		public string	festival_result_normal_text;
		public string	festival_result_small;
		public string	festival_result_small_text;
		public string	gem_erase_voice;
		public int		ID;
		public int		jobid;
		public string	lesson_result_large;
		public string	lesson_result_large_text;
		public string	lesson_result_normal;
		public string	lesson_result_normal_text;
		public string	lesson_result_small;
		public string	lesson_result_small_text;
		public string	login_morning;
		public string	login_night;
		public string	login_noon;
		public string	parttime_result_large;
		public string	parttime_result_large_text;
		public string	parttime_result_normal;
		public string	parttime_result_normal_text;
		public string	parttime_result_small;
		public string	parttime_result_small_text;
		public int		princess_jobid;
		public string	princess_graid;
		public string[]	stand_graid;
		/// <summary>
		/// unlock_term and unlock_value are separate int[] fields; nothing here keeps them the same
		/// length.
		/// </summary>
		public int[]	unlock_term;
		public int[]	unlock_value;
	}
	public class comebacknotice : IDataPool
	{
		public int					ID;
		/// <summary>
		/// Interval is a nested object of two ints. If they are combined, hour 1 and min 30 give 90
		/// minutes, and it is null when absent.
		/// </summary>
		public comebacknotice_Interval		Interval;
		public string				message;
		public int					type;
	}
	public class comebacknotice_Interval : IDataPool
	{
		public int	hour;
		public int	min;
	}
	public class equip : IDataPool
	{
		/// <summary>
		/// equip and job declare several same-named fields without a shared base class: ability,
		/// add, graID, growthtable, maxlv, mixbonus, partstype and sellpoint. Code using both must
		/// read each type separately.
		/// </summary>
		public int[]	ability;
		public equip_add[]	add;
		public string	equipbname;
		public int		equipclass;
		public int		equiptype;
		public int		grade;
		public int[]	graID;
		public int		growthtable;
		public int		ID;
		public int		itemicon;
		public int		itemid;
		public int		limit_add_lv;
		public int		limit_add_num;
		public int		maxlv;
		public int		mixbonus;
		public int[]	partstype;
		public int[]	recommend_job;
		public int		sellpoint;
		/// <summary>
		/// sellvalue and sell_item are int[] while sellpoint is a single int.
		/// </summary>
		public int[]	sellvalue;
		public int[]	sell_item;
		public int		sortid;
		public string	text;
	}
	public class equiplevel : IDataPool
	{
		/// <summary>
		/// equiplevel and joblevel have identical fields, exp and riserate arrays plus ID, but are
		/// distinct classes.
		/// </summary>
		public int[]	exp;
		public int		ID;
		public int[]	riserate;
	}
	public class equip_add : IDataPool
	{
		public int	num;
	}
	/// <summary>
	/// eventcheckpointreward, eventpointreward and eventstampreward all carry ID and phase. Only
	/// eventpointreward stores itemcnt and itemid as arrays, so one of its rows may list several
	/// items.
	/// </summary>
	public class eventcheckpointreward : IDataPool
	{
		public int		ID;
		public int		itemcnt;
		public int		itemid;
		public int		limitedprize;
		public int		needpoint;
		public int		phase;
	}
	public class eventpointreward : IDataPool
	{
		public int		ID;
		public int[]	itemcnt;
		public int[]	itemid;
		public int		needpoint;
		public int		phase;
	}
	public class eventstampreward : IDataPool
	{
		public int		ID;
		public int		itemcnt;
		public int		itemid;
		public int		needstamp;
		public int		phase;
	}
	public class eventtheme : IDataPool
	{
		public long		begin;
		public string	bggra_id;
		public string	bgm;
		public int[]	compare_param;
		public long		end;
		public int		equip_point;
		public string	gacha_banner;
		public int		gacha_link;
		public int		gimmick_id;
		public string	gra_id;
		public string	gra_link;
		public int		ID;
		public int		money;
		public int		phase;
		public int		point;
		/// <summary>
		/// sp_bonus_id with sp_bonus_rate and win_item_id with win_item_num are pairs of separate
		/// int[] fields with no length check between them.
		/// </summary>
		public int[]	sp_bonus_id;
		public int[]	sp_bonus_rate;
		public string	text;
		public string	theme_name;
		/// <summary>
		/// theme_slot holds eventtheme_theme_slot objects, whose only field is a lower-case id.
		/// This is a different class from the eventthemeslot table with its ID.
		/// </summary>
		public eventtheme_theme_slot[]	theme_slot;
		public int		theme_type;
		public int[]	win_item_id;
		public int[]	win_item_num;
	}
	public class eventthemeslot : IDataPool
	{
		public int[]	compare_param;
		public int		ID;
	}
	public class eventtheme_theme_slot : IDataPool
	{
		public int		id;
	}
	public class expedition : IDataPool
	{
		public long		begin;
		public int		consume_ap;
		public long		end;
		/// <summary>
		/// getmoney_min and getmoney_max are two ints with no check that min does not exceed max.
		/// </summary>
		public int		getmoney_max;
		public int		getmoney_min;
		public string	graid;
		public int		ID;
		public int[]	item_num;
		public string	item_type;
		public string	reward_table;
		public int[]	sample_item;
		public string	text;
		public int		time;
		public int		unlock_job;
	}
	public class feedmessage : IDataPool
	{
		/// <summary>
		/// feedmessage and result_code both key rows by a string ID, unlike the int ID of the other
		/// tables. They have the same four fields but are distinct classes.
		/// </summary>
		public string	ID;
		public string	message;
		public string	name;
		public string[]	param;
		public string	title;
	}
	public class friendsupport : IDataPool
	{
		public int	battlebonus;
		public int	ID;
		public int	moneybonus;
		public int	pointbonus;
		public int	support_num;
	}
	public class gacha : IDataPool
	{
		public long		begin;
		/// <summary>
		/// bonus_items and bonus_item_num are separate int[] fields. next_id, shop_id, table,
		/// sub_table and use_id are plain ints with no object references.
		/// </summary>
		public int[]	bonus_items;
		public int[]	bonus_item_num;
		public long		end;
		public int		exec_num;
		public int		gacha_effect;
		public int		gacha_graphic_id;
		public int		gacha_point;
		public string	gacha_text;
		public int		graphic_id;
		public int		ID;
		public int		list;
		public string	name;
		public int		next_id;
		public int		price;
		public int		shop_id;
		public int		sort;
		public int		step;
		public int		sub_exec_num;
		public int		sub_table;
		public int		table;
		public string	text;
		public int		to_present;
		public int		type;
		public int		use_id;
		public int		use_num;
	}
	public class gachatable_1 : IDataPool
	{
		/// <summary>
		/// Thirteen gachatable classes and rewardtable_0001 declare the same four int fields as
		/// separate types. Code handling more than one must branch per type or copy fields, and a
		/// field added to one leaves the others unchanged.
		/// </summary>
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_1000 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2000 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2001 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2002 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2003 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2004 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2501 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2502 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2503 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_2504 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gachatable_9999 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class gem : IDataPool
	{
		public int		category;
		public int		gimmick_id;
		public int		graphic_id;
		public string	icon;
		public int		ID;
		public int		item_id;
		public int		type;
		public int		type_detail;
	}
	public class gemChangeRate : IDataPool
	{
		public int		category;
		/// <summary>
		/// change is an array of gemChangeRate_change entries, each holding num and type, and is
		/// null when absent.
		/// </summary>
		public gemChangeRate_change[]	change;
		public int		ID;
	}
	public class gemChangeRate_change : IDataPool
	{
		public int	num;
		public int	type;
	}
	public class grouprankingreward : IDataPool
	{
		/// <summary>
		/// grouprankingreward keeps start and end as int, not long, and pairs them with an item
		/// array whose entries hold cnt and id.
		/// </summary>
		public int		end;
		public int		ID;
		public grouprankingreward_item[] item;
		public int		phase;
		public int		start;
	}
	public class grouprankingreward_item : IDataPool
	{
		public int	cnt;
		public int	id;
	}
	public class growthTheme : IDataPool
	{
		public int		ap;
		/// <summary>
		/// growthTheme holds change as num and param entries, and need_param and need_value as
		/// separate int[] fields.
		/// </summary>
		public growthTheme_change[] change;
		public int[]	compare_param;
		/// <summary>
		/// comp_reward and lose_reward are single objects, while reward is an array whose entries
		/// add a rate field.
		/// </summary>
		public growthTheme_comp_reward		comp_reward;
		public int		em;
		public int		equip_point;
		public int		exam_type;
		public int		gimmick_id;
		public int		ID;
		public growthTheme_lose_reward		lose_reward;
		public int		money;
		public int[]	need_param;
		public int[]	need_value;
		public int[]	npc_revision;
		public int		npc_type;
		public int		phase;
		public growthTheme_reward[] reward;
		public int		selectgra_id;
		public int		stress;
		public string	text;
		public string	theme_name;
		public int		win_num;
	}
	public class growthTheme_change : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class growthTheme_comp_reward : IDataPool
	{
		public int	cnt;
		public int	id;
	}
	public class growthTheme_lose_reward : IDataPool
	{
		public int	cnt;
		public int	id;
	}
	public class growthTheme_reward : IDataPool
	{
		public int	cnt;
		public int	id;
		public int	rate;
	}
	public class info : IDataPool
	{
		public long		begin;
		public int		disp_limit;
		public long		end;
		public int		ID;
		public string	text;
		public string	title;
		public int		type;
	}
	public class invitebonusdata : IDataPool
	{
		public int		ID;
		public int		invite_id;
		public int		invite_limit;
		public int		invite_num;
		public string	invite_title;
		public int		invite_type;
		/// <summary>
		/// invitebonusdata stores item_name beside item_id, so the name travels with the row rather
		/// than being read from the item table.
		/// </summary>
		public int		item_id;
		public string	item_name;
		public int		item_num;
		public int		loop;
	}
	public class inviteserial : IDataPool
	{
		public long		begin;
		public long		end;
		public int		graid;
		public int		ID;
	}
	public class item : IDataPool
	{
		public int			buyprice_money;
		public int			category;
		public int			gra_id;
		public int			ID;
		public int			itemicon;
		public string		item_name;
		public string		item_text;
		public int			item_type;
		public int			max_possessions;
		public int			point;
		public int			puzzlerare;
		public int			puzzle_category;
		public int			puzzle_type;
		public int			reset_type;
		public int			visible_flag;
	}
	public class job : IDataPool
	{
		/// <summary>
		/// ability and unlock_job are int[] while unlock_id is a single int. need is an array of
		/// job_need entries and is null when absent.
		/// </summary>
		public int[]		ability;
		public job_add[]	add;
		public long			begin;
		public int			character_id;
		public long			end;
		public int			equipid;
		public int			equiptype;
		public int			form_gra;
		public int			grade;
		public int[]		graID;
		public int			growthtable;
		public int			ID;
		public int			identity;
		public int			itemid;
		public int			jobend_textid;
		public string		jobhint;
		public int			jobicon;
		public string		jobname;
		public int			jobname_gra;
		public int			jobnumber;
		public int			jobst;
		public string		jobtext;
		public int			job_diagnose;
		public int			job_type;
		public int			karma;
		public int			maxlv;
		public int			minichara;
		public int			mixbonus;
		public int			mix_limit;
		public job_need[]	need;
		public int[]		partstype;
		public int			sellpoint;
		public int			special;
		public int			talkafter;
		public int			talkbefore;
		public int			unlock_id;
		public int[]		unlock_job;
	}
	public class jobendtext : IDataPool
	{
		public int		ID;
		public int		jobend_gra;
		public string	jobend_text;
		public int		jobend_voice;
	}
	public class joblevel : IDataPool
	{
		public int[]	exp;
		public int		ID;
		public int[]	riserate;
	}
	public class job_add : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class job_need : IDataPool
	{
		/// <summary>
		/// job_need holds three int[] fields and a text string; the class does not keep the three
		/// arrays the same length.
		/// </summary>
		public int[]	param;
		public int[]	paramnum;
		public string	text;
		public int[]	type;
	}
	public class loginbonus : IDataPool
	{
		public int		character;
		public int		gra_id;
		public int		ID;
		public int		item_id;
		public int		item_num;
		public int		loss_leader;
		public int		next_id;
		/// <summary>
		/// text is a string[] rather than a single string, so one row can hold several lines.
		/// </summary>
		public string[]	text;
		public int		type;
		public int		voice_id;
	}
	public class mission : IDataPool
	{
		public int		adventure;
		public int		apple_flag;
		public long		begin;
		public int		clear_category;
		public int[]	clear_point;
		public int		count_type;
		public int		daily_flag;
		public long		end;
		public int		ID;
		public int		link_id;
		public string[]	link_url;
		public int		loop_flag;
		public string	mission_icon;
		public string	mission_title;
		public int		mission_type;
		/// <summary>
		/// Reward data sits in four separate arrays: rewardID, reward_count, reward_icon and
		/// reward_type. Indexing one past the end of a shorter array throws
		/// IndexOutOfRangeException.
		/// </summary>
		public int[]	rewardID;
		public int[]	reward_count;
		public string[]	reward_icon;
		public int[]	reward_type;
		public string	text;
		public int		unlock_mission;
	}
	public class mysteryGemEvent : IDataPool
	{
		/// <summary>
		/// effect_id and effect_ng_id are int[], while the ok and ng text, voice and favor values
		/// are single fields.
		/// </summary>
		public int[]	effect_id;
		public int[]	effect_ng_id;
		public int		gimmick_id;
		public int		ID;
		public int		minichara_id;
		public int		musume_ng_favor;
		public string	musume_ng_text;
		public string	musume_ng_voice;
		public int		musume_ok_favor;
		public string	musume_ok_text;
		public string	musume_ok_voice;
		public int		mysteryevent_id;
		public string	player_ng_text;
		public string	player_ok_text;
		public string	talk_text;
		public string	talk_voice;
	}
	public class npc : IDataPool
	{
		/// <summary>
		/// ability is a single int here, whereas equip and job hold ability as int[].
		/// </summary>
		public int		ability;
		public int[]	graID;
		public int		ID;
		public int		jobid;
		public int		minichara_gra;
		public string	name;
		public int[]	param;
		public int[]	partstype;
	}
	public class npcList : IDataPool
	{
		public int		ID;
		public int[]	npc_id;
		public int		npc_type;
		public int		phase;
		public string	player_name;
		public int		schoollevel;
	}
	public class param : IDataPool
	{
		public string	category;
		public int		ID;
		/// <summary>
		/// init is an int[], and min and max are single ints; nothing here clamps init entries into
		/// the range from min to max.
		/// </summary>
		public int[]	init;
		public int		max;
		public int		min;
		public string	param_name;
		public int		param_num;
	}
	public class parts : IDataPool
	{
		/// <summary>
		/// gra is an array of parts_gra objects, each wrapping one int.
		/// </summary>
		public parts_gra[]	gra;
		public int			ID;
		public string		parts_name;
		public int			priority;
	}
	public class parts_gra : IDataPool
	{
		public int	parts;
	}
	public class parttimejob : IDataPool
	{
		public long				begin;
		public int				building_id;
		/// <summary>
		/// byrandom pairs with a separate byrandom_permyriad int[], and bysucceed with
		/// bysucceed_permyriad_bias. The class does not keep these lengths matched.
		/// </summary>
		public parttimejob_byrandom[]	byrandom;
		public int[]			byrandom_permyriad;
		public parttimejob_bysucceed[]	bysucceed;
		public int[]			bysucceed_permyriad_bias;
		/// <summary>
		/// change and desired entries share the num and param shape, while byrandom, bysucceed and
		/// evsucceed entries share the item and num shape. All are distinct classes.
		/// </summary>
		public parttimejob_change[]		change;
		public int				consume_ap;
		public int				dayweek;
		public parttimejob_desired[]	desired;
		public long				end;
		public parttimejob_evsucceed[]	evsucceed;
		public int				gimmick_id;
		public int[]			graID;
		public int				ID;
		public int				openbuilding_lv;
		public int[]			partstype;	
		public string			parttime;
		public int				parttime_flg;
		public int				sort;
		public parttimejob_splesson[]	splesson;
		public int				splesson_id;
		public int				success_item;
		public int				success_num;
		/// <summary>
		/// view is a single nested object holding three ints, and is null when absent.
		/// </summary>
		public parttimejob_view			view;
	}
	public class parttimejob_byrandom : IDataPool
	{
		public int	item;
		public int	num;
	}
	public class parttimejob_bysucceed : IDataPool
	{
		public int	item;
		public int	num;
	}
	public class parttimejob_change : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class parttimejob_desired : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class parttimejob_evsucceed : IDataPool
	{
		public int	item;
		public int	num;
	}
	public class parttimejob_splesson : IDataPool
	{
		public int	permyriad;
	}
	public class parttimejob_view : IDataPool
	{
		public int	em;
		public int	gachapoint;
		public int	money;
	}
	public class playground : IDataPool
	{
		public int		change_num;
		public int		change_param;
		public int		consume_ap;
		public int		consume_item;
		public int		consume_num;
		public int		gimmick_id;
		public playground_gra	gra;
		public int[]	graID;
		public int		ID;
		public int[]	partstype;
		public string	playground_name;
		/// <summary>
		/// reward is paired with a separate reward_rate int[], and words with words_favorability,
		/// with no length check between either pair.
		/// </summary>
		public playground_reward[] reward;
		public int[]	reward_rate;
		public int		sort;
		public int		talkid;
		public playground_words[] words;
		public int[]	words_favorability;
	}
	public class playground_gra : IDataPool
	{
		public int	x14;
		public int	x17;
	}
	public class playground_reward : IDataPool
	{
		public int	item;
		public int	num;
	}
	public class playground_words : IDataPool
	{
		/// <summary>
		/// The three comments are separate string fields rather than an array, so code reading them
		/// must name each one.
		/// </summary>
		public string	comment1;
		public string	comment2;
		public string	comment3;
		public string	mchara;
	}
	public class pointshop : IDataPool
	{
		/// <summary>
		/// pointshop and shop share goods_name, gra_id, itemID, item_count, item_type, limit_count,
		/// term_flag and text, but they differ elsewhere. pointshop adds trade_item, trade_point
		/// and apple_flag; shop adds buyprice_money, gacha_id and sort.
		/// </summary>
		public int			apple_flag;
		public long			begin;
		public long			end;
		public string		goods_name;
		public int			gra_id;
		public int			ID;
		public int[]		itemID;
		public int[]		item_count;
		public int[]		item_type;
		public int			limit_count;
		public string		term_flag;
		public string		text;
		public int			trade_item;
		public int			trade_point;
	}
	public class result_code : IDataPool
	{
		public string	ID;
		public string	message;
		public string	name;
		public string[]	param;
	}
	public class rewardtable_0001 : IDataPool
	{
		public int		ID;
		public int		itemid;
		public int		item_type;
		public int		permyriad;
	}
	public class scheduleterm : IDataPool
	{
		/// <summary>
		/// scheduleterm and talkstageterm share debug_term, higherthan, lowerthan and need; only
		/// scheduleterm adds exam_win.
		/// </summary>
		public string				debug_term;
		public int					exam_win;
		public scheduleterm_higherthan[] higherthan;
		public int					ID;
		public scheduleterm_lowerthan[] lowerthan;
		public scheduleterm_need 	need;
	}
	public class scheduleterm_higherthan : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class scheduleterm_lowerthan : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class scheduleterm_need : IDataPool
	{
		/// <summary>
		/// itemid and itemnum are separate int[] fields with no length check between them.
		/// </summary>
		public int[]	itemid;
		public int[]	itemnum;
	}
	public class schedule_1 : IDataPool
	{
		/// <summary>
		/// schedule_1 and schedule_2 declare the same twenty fields as distinct classes, so a field
		/// added to one does not appear in the other.
		/// </summary>
		public int		add_exam;
		public int		add_lesson;
		public int		advance_days_exam;
		public int		advance_exam;
		public long		begin;
		public int		build;
		public string	debug_route;
		public long		end;
		public int		ID;
		public int		lifeturn;
		public int		loop;
		public int		order;
		public int		route;
		public int		route_change;
		public int		talkstageterm;
		public int		talk_id;
		public int		target_exam;
		public string	title;
		public int		turn;
		public int		type;
	}
	public class schedule_2 : IDataPool
	{
		public int		add_exam;
		public int		add_lesson;
		public int		advance_days_exam;
		public int		advance_exam;
		public long		begin;
		public int		build;
		public string	debug_route;
		public long		end;
		public int		ID;
		public int		lifeturn;
		public int		loop;
		public int		order;
		public int		route;
		public int		route_change;
		public int		talkstageterm;
		public int		talk_id;
		public int		target_exam;
		public string	title;
		public int		turn;
		public int		type;
	}
	public class schoollevel : IDataPool
	{
		public int		ID;
		/// <summary>
		/// reward_item_id and reward_item_num are separate int[] fields beside the single int
		/// school_exp.
		/// </summary>
		public int[]	reward_item_id;
		public int[]	reward_item_num;
		public int		school_exp;
	}
	public class serialVersion : IDataPool
	{
		public long		begin;
		public string	body;
		public int		code;
		public long		end;
		public int		ID;
		/// <summary>
		/// item_id and item_num are int[] arrays, and item_set_id is a separate single int.
		/// </summary>
		public int[]	item_id;
		public int[]	item_num;
		public int		item_set_id;
		public string	message;
		public int		sort;
		public string	title;
		public int		type;
	}
	public class shop : IDataPool
	{
		public long		begin;
		public int		buyprice_money;
		public long		end;
		public int		gacha_id;
		public string	goods_name;
		public int		gra_id;
		public int		ID;
		public int[]	itemID;
		public int[]	item_count;
		public int[]	item_type;
		public int		limit_count;
		public int		sort;
		public string	term_flag;
		public string	text;
	}
	public class talkstage : IDataPool
	{
		public long					begin;
		public int					build;
		public long					end;
		public int					ID;
		public int					lifeturn;
		public int					limit;
		/// <summary>
		/// need is a single nested object; permyriad, limit and the remaining values are plain
		/// ints.
		/// </summary>
		public talkstage_need		need;
		public int					order;
		public int					permyriad;
		public int					phase;
		public int					talk_id;
		public string				title;
		public int					turn;
		public int					type;
	}
	public class talkstageterm : IDataPool
	{
		public string		debug_term;
		/// <summary>
		/// talkstageterm_higherthan and talkstageterm_lowerthan have the same num and param fields
		/// as the scheduleterm versions, yet all four are distinct classes.
		/// </summary>
		public talkstageterm_higherthan[]	higherthan;
		public int			ID;
		public talkstageterm_lowerthan[]	lowerthan;
		public talkstageterm_need	need;
	}
	public class talkstageterm_higherthan : IDataPool
	{
		public int	num;
		public int	param;
	}
	public class talkstageterm_lowerthan : IDataPool
	{
		public int	num;
		public int	param;
	}
};
