/*
 * Acts as a read facade over DATAPOOL.root, which holds the server user data (userdata and the
 * results of the various enumerate calls) and the static master tables (sd_*), and also keeps a
 * separate local copy of tutorial state. Most getters find the main musume at userdata.musume[0],
 * find job musume by musume_unique, and scan master arrays linearly by ID. Stats are built by
 * layering base params, a job growth bonus and an equipment bonus, along two parallel paths: one
 * through vhs_DataEquip.CalcEquipsParams and one through CalcJobRate plus CalcEquipParams. Many
 * results depend on the tutorial controller's phase or CheckTutorial, and then return local
 * _tutorial* values or fixed IDs instead of server data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class vhs_DataPool
{
	/// <summary>
	/// Shared instance. Several methods below call vhs_DataPool.root rather than this, and the two
	/// are the same object only when those methods run on this instance.
	/// </summary>
	public static readonly vhs_DataPool root = new vhs_DataPool();

	/// <summary>
	/// Cap on the tutorial job musume list; once 30 are held, AddTutorialMusume drops further
	/// additions without any signal.
	/// </summary>
	public const int _MAX_MUSUME = 30;

	/// <summary>
	/// Caps both the tutorial equipment list in AddTutorialEquip and the draw count returned by
	/// GetGachaCount.
	/// </summary>
	public const int _MAX_EQUIP = 99;

	/// <summary>
	/// Apart from capping tutorial puzzle units, this value 10 is the base for the job, friend and
	/// puzzle capacity limits, and it also appears as a building id in SetBonusBuilding.
	/// </summary>
	public const int _MAX_PUZZLE_ITEM = 10;

	private const int _MAX_TUTORIAL_DATE = 25;

	/// <summary>
	/// Gacha points spent per draw; GetGachaCount divides the held points by this.
	/// </summary>
	private const int _COST_GACHA_POINT = 300;

	private const int _DUMMY_CARD_MAX = 25;

	private const int _DUMMY_ITEM_INDEX_MAX = 35;

	/// <summary>
	/// Tutorial-only state is kept in this object rather than in DATAPOOL; InitializeFor2nd resets
	/// most of it for a second pass.
	/// </summary>
	private int _tutorialdate;

	private int _tutorialmoney = 10000;

	private int _tutorialapnow = 100;

	private int _tutorialapmax = 100;

	private int _tutorialstress;

	private int _tutorialgachapoint;

	private int _tutorial_equip_unique_num;

	/// <summary>
	/// Five stat offsets that are added on top of the main musume's base params while CheckTutorial
	/// is true; UpdateTutorialParam floors each one at -10.
	/// </summary>
	private int[] _tutorialparam = new int[5];

	private List<item_t> _tutorialitems = new List<item_t>();

	private List<costume_t> _tutorialequips = new List<costume_t>();

	private List<musume_t> _tutorialjobs = new List<musume_t>();

	/// <summary>
	/// Five formations of five musume_unique strings each, where an empty string marks an empty
	/// slot. GetFormationFromIndex reads slots 1 to 4 of a row and fills slot 0 itself.
	/// </summary>
	private string[][] _tutorialforms = new string[][]
	{
		new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		},
		new string[]
		{
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty
		}
	};

	/// <summary>
	/// Row of _tutorialforms that GetCurrentFormationIndex reports during the tutorial.
	/// </summary>
	private int _tutorialformcurrent;

	private bool _tutorialbattlefinish;

	/// <summary>
	/// Incremented by InitializeFor2nd and read by GetGraduationMusumeCount.
	/// </summary>
	private int _tutorialmusumecount;

	/// <summary>
	/// Light, favorability and behavior start at the midpoint 50 and are kept within 0..100 by
	/// their Update and Set methods. GetMusumeForJobDiagnose copies them into param_1001,
	/// param_1002 and param_1004.
	/// </summary>
	private int _tutoriallight = 50;

	public int _tutorialfavorability = 50;

	public int _tutorialbehavior = 50;

	public int _tutorialClearCount;

	public int _tutorialWinCount;

	/// <summary>
	/// Parallel arrays: entry i of _tutorialbuildingexp holds the exp of building id
	/// _tutorialbuildingid[i]. Both start null and must be assigned before UpdateBuilding or
	/// SetBuildingExp runs.
	/// </summary>
	public int[] _tutorialbuildingid;

	public int[] _tutorialbuildingexp;

	/// <summary>
	/// Backing fields for the simple properties at the end of the class. The getters such as
	/// GetMoney and GetApNow read the server copy instead of these.
	/// </summary>
	private int _money = 5000;

	private int _ap = 100;

	private int _maxap = 100;

	private int _stress;

	private int _maxstress = 100;

	private string _name = string.Empty;

	private int _date;

	private int[] _params = new int[5];

	/// <summary>
	/// 49 avatar part slots, the same length that GetAvatarParts and GetNpcParts build.
	/// </summary>
	private string[] avatarparts = new string[49];

	/// <summary>
	/// Built lazily by GetPuzzleItem from the server puzzle list and rebuilt by SetPuzzleItem.
	/// </summary>
	private List<vhs_DataTraining.PuzzleItem> _puzzle_item;

	private int _dummy_card_index_count;

	/// <summary>
	/// Local item table that mirrors the sd_item ids. It is created on first use by GetItem,
	/// AddItem or DubugAddItem, with every count at zero.
	/// </summary>
	private item_t[] _dummy_item;

	/// <summary>
	/// Zeros the params, sets a default name and a date of 20, and fills the avatar slots with
	/// empty strings so that later string comparisons do not meet null.
	/// </summary>
	public vhs_DataPool()
	{
		_params[0] = 0;
		_params[1] = 0;
		_params[2] = 0;
		_params[3] = 0;
		_params[4] = 0;
		_name = "Lucy";
		_date = 20;
		for (int i = 0; i < avatarparts.Length; i++)
		{
			avatarparts[i] = string.Empty;
		}
	}

	public string GetUID()
	{
		return DATAPOOL.root.userdata.uid;
	}

	/// <summary>
	/// Server time taken from the AP block of userdata; GetLoginBonusType and CheckLoginBonus treat
	/// it as seconds since the Unix epoch.
	/// </summary>
	public long GetCurrentTime()
	{
		return DATAPOOL.root.userdata.ap.nowtime;
	}

	/// <summary>
	/// Linear search of the auto-select name table for the given character ID. It returns null when
	/// the table is absent or no row matches, so callers must check for null.
	/// </summary>
	public string[] GetSampleName(int characterid = 999)
	{
		if (DATAPOOL.root.sd_autoselectname == null)
		{
			return null;
		}
		for (int i = 0; i < DATAPOOL.root.sd_autoselectname.Length; i++)
		{
			if (DATAPOOL.root.sd_autoselectname[i].ID == characterid)
			{
				return DATAPOOL.root.sd_autoselectname[i].autoselect_name;
			}
		}
		return null;
	}

	public bool CheckApple()
	{
		return vhs_DataCommon.root.isAppReview;
	}

	/// <summary>
	/// The main musume is element 0 of userdata.musume. Each missing level of the chain gives null
	/// instead of throwing.
	/// </summary>
	public string GetMusumeUniqueID()
	{
		if (DATAPOOL.root.userdata == null)
		{
			return null;
		}
		if (DATAPOOL.root.userdata.musume == null)
		{
			return null;
		}
		if (DATAPOOL.root.userdata.musume.Length == 0)
		{
			return null;
		}
		return DATAPOOL.root.userdata.musume[0].musume_unique;
	}

	/// <summary>
	/// The fallback values in these getters (1, an empty name, 9999) are what callers see before
	/// userdata is loaded. 9999 is also the job id that GetFormationFromIndex assigns to slot 0.
	/// </summary>
	public int GetMusumeBaseID()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.girl_id;
		}
		return 1;
	}

	public string GetMusumeName()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.name;
		}
		return string.Empty;
	}

	public int GetMusumeJobID()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.job_id;
		}
		return 9999;
	}

	public int GetApNow()
	{
		return DATAPOOL.root.userdata.ap.current;
	}

	public int GetApMax()
	{
		return DATAPOOL.root.userdata.ap.maximum;
	}

	/// <summary>
	/// Points missing times ap.interval, in that field's units. For example, with max 100, current
	/// 90 and interval 180 the result is 10 * 180 = 1800. At or above max the result is 0, so no
	/// negative wait is produced.
	/// </summary>
	public double GetApFullRecoveryTime()
	{
		double num = 0.0;
		int num2 = this.GetApMax() - this.GetApNow();
		if (num2 <= 0)
		{
			return 0.0;
		}
		num = (double)num2 * DATAPOOL.root.userdata.ap.interval;
		return num;
	}

	/// <summary>
	/// Money is stored as the count of item id 999 in userdata.item rather than in a field of its
	/// own; GetMoneyFromItems reads the same id from a result list.
	/// </summary>
	public int GetMoney()
	{
		return this.GetItemNumFromID(999);
	}

	/// <summary>
	/// Stress is param_1003, the same param id that GetArbeitStress looks for in a part-time job's
	/// change list.
	/// </summary>
	public int GetMusumeStressNow()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.param_1003;
		}
		return 0;
	}

	public int GetMusumeStressMax()
	{
		return 100;
	}

	public int GetMusumeFavorability()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.param_1002;
		}
		return 0;
	}

	public int GetMusumeLight()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.param_1001;
		}
		return 0;
	}

	/// <summary>
	/// Light and dark share one 0..100 scale, so a light of 70 gives a dark of 30.
	/// GetMusumeOshitoyaka mirrors GetMusumeOtenba in the same way.
	/// </summary>
	public int GetMusumeDark()
	{
		return 100 - this.GetMusumeLight();
	}

	public int GetMusumeOtenba()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.param_1004;
		}
		return 0;
	}

	public int GetMusumeOshitoyaka()
	{
		return 100 - this.GetMusumeOtenba();
	}

	/// <summary>
	/// Picks a stand image by favorability band: 0-19 uses stand_graid[2], 20-39 uses [3], 40-60
	/// uses [0], 61-80 uses [1] and 81-100 uses [5]. Values outside 0..100 fall back to [0].
	/// stand_graid needs at least six entries for the top band, and missing character data gives a
	/// fixed fallback key.
	/// </summary>
	public string GetMusumeImage()
	{
		int musumeBaseID = this.GetMusumeBaseID();
		staticdata.character characterDataFromID = this.GetCharacterDataFromID(musumeBaseID);
		if (characterDataFromID == null || characterDataFromID.stand_graid == null || characterDataFromID.stand_graid.Length == 0)
		{
			Debug.Log("GetMusumeImage( null )");
			return "st_3100011";
		}
		int musumeFavorability = this.GetMusumeFavorability();
		if (0 <= musumeFavorability && musumeFavorability <= 19)
		{
			return characterDataFromID.stand_graid[2];
		}
		if (20 <= musumeFavorability && musumeFavorability <= 39)
		{
			return characterDataFromID.stand_graid[3];
		}
		if (40 <= musumeFavorability && musumeFavorability <= 60)
		{
			return characterDataFromID.stand_graid[0];
		}
		if (61 <= musumeFavorability && musumeFavorability <= 80)
		{
			return characterDataFromID.stand_graid[1];
		}
		if (81 <= musumeFavorability && musumeFavorability <= 100)
		{
			return characterDataFromID.stand_graid[5];
		}
		return characterDataFromID.stand_graid[0];
	}

	/// <summary>
	/// Uses the same band-to-index mapping as GetMusumeImage, applied to face_graid.
	/// </summary>
	public string GetMusumeFaceImage()
	{
		int musumeBaseID = this.GetMusumeBaseID();
		staticdata.character characterDataFromID = this.GetCharacterDataFromID(musumeBaseID);
		if (characterDataFromID == null || characterDataFromID.face_graid == null || characterDataFromID.face_graid.Length == 0)
		{
			return "st_3000011";
		}
		int musumeFavorability = this.GetMusumeFavorability();
		if (0 <= musumeFavorability && musumeFavorability <= 19)
		{
			return characterDataFromID.face_graid[2];
		}
		if (20 <= musumeFavorability && musumeFavorability <= 39)
		{
			return characterDataFromID.face_graid[3];
		}
		if (40 <= musumeFavorability && musumeFavorability <= 60)
		{
			return characterDataFromID.face_graid[0];
		}
		if (61 <= musumeFavorability && musumeFavorability <= 80)
		{
			return characterDataFromID.face_graid[1];
		}
		if (81 <= musumeFavorability && musumeFavorability <= 100)
		{
			return characterDataFromID.face_graid[5];
		}
		return characterDataFromID.face_graid[0];
	}

	public int GetMusumeRivalId()
	{
		musume_t musume = this.GetMusume();
		if (musume != null)
		{
			return musume.rival_girl_id;
		}
		return 0;
	}

	/// <summary>
	/// Resolves a unique id to the main musume first, then searches the job list; the result is
	/// null when neither matches.
	/// </summary>
	public musume_t GetMusumeFromMusumeUniqueID(string musume_unique)
	{
		if (musume_unique == this.GetMusumeUniqueID())
		{
			return this.GetMusume();
		}
		return this.GetJobMusume(musume_unique);
	}

	public musume_t GetMusume()
	{
		if (DATAPOOL.root.userdata == null)
		{
			return null;
		}
		if (DATAPOOL.root.userdata.musume == null)
		{
			return null;
		}
		if (DATAPOOL.root.userdata.musume.Length == 0)
		{
			return null;
		}
		return DATAPOOL.root.userdata.musume[0];
	}

	/// <summary>
	/// Only a null job_musume array is handled; userdata itself must already be loaded. If ids
	/// repeat, the first match wins.
	/// </summary>
	public musume_t GetJobMusume(string musume_unique)
	{
		if (DATAPOOL.root.userdata.job_musume == null)
		{
			return null;
		}
		int num = DATAPOOL.root.userdata.job_musume.Length;
		for (int i = 0; i < num; i++)
		{
			if (DATAPOOL.root.userdata.job_musume[i].musume_unique == musume_unique)
			{
				return DATAPOOL.root.userdata.job_musume[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns base params only (param_1..param_5) as a new array on each call, so callers may
	/// modify it. All values are zero when the musume is not found.
	/// </summary>
	public int[] GetMusumeBaseParamsFromMusumeUniqueID(string musume_unique)
	{
		if (this.GetMusumeUniqueID() == musume_unique)
		{
			return this.GetMusumeBaseParams();
		}
		return this.GetJobMusumeBaseParams(musume_unique);
	}

	public int[] GetMusumeBaseParams()
	{
		int[] array = new int[5];
		musume_t musume = this.GetMusume();
		if (musume == null)
		{
			return array;
		}
		array[0] = musume.param_1;
		array[1] = musume.param_2;
		array[2] = musume.param_3;
		array[3] = musume.param_4;
		array[4] = musume.param_5;
		return array;
	}

	public int[] GetJobMusumeBaseParams(string musume_unique)
	{
		int[] array = new int[5];
		musume_t jobMusume = this.GetJobMusume(musume_unique);
		if (jobMusume == null)
		{
			return array;
		}
		array[0] = jobMusume.param_1;
		array[1] = jobMusume.param_2;
		array[2] = jobMusume.param_3;
		array[3] = jobMusume.param_4;
		array[4] = jobMusume.param_5;
		return array;
	}

	public int GetJobTypeFromJobID(int jobid)
	{
		staticdata.job jobFromID = this.GetJobFromID(jobid);
		if (jobFromID == null)
		{
			return -1;
		}
		return jobFromID.job_type;
	}

	/// <summary>
	/// Base params plus the equipment bonus from vhs_DataEquip.CalcEquipsParams, which is given the
	/// job type. The equipment result must have at least five entries.
	/// </summary>
	public int[] GetMusumeParamsFromMusumeT(musume_t musume)
	{
		int[] array = new int[5];
		if (musume == null)
		{
			return array;
		}
		array[0] = musume.param_1;
		array[1] = musume.param_2;
		array[2] = musume.param_3;
		array[3] = musume.param_4;
		array[4] = musume.param_5;
		int jobTypeFromJobID = this.GetJobTypeFromJobID(musume.job_id);
		int[] equipParams = vhs_DataEquip.root.CalcEquipsParams(musume.avatar_costume, jobTypeFromJobID);
		for (int i = 0; i < array.Length; i++)
		{
			array[i] += equipParams[i];
		}
		return array;
	}

	/// <summary>
	/// Same sum as GetMusumeParamsFromMusumeT, but resolved by unique id. The base array is already
	/// a fresh copy, so adding into it in place leaves the musume record unchanged.
	/// </summary>
	public int[] GetMusumeParamsFromMusumeUniqueID(string musume_unique)
	{
		int[] musumeBaseParamsFromMusumeUniqueID = this.GetMusumeBaseParamsFromMusumeUniqueID(musume_unique);
		musume_t musumeFromMusumeUniqueID = this.GetMusumeFromMusumeUniqueID(musume_unique);
		if (musumeFromMusumeUniqueID == null)
		{
			return musumeBaseParamsFromMusumeUniqueID;
		}
		int jobTypeFromJobID = this.GetJobTypeFromJobID(musumeFromMusumeUniqueID.job_id);
		int[] equipParams = vhs_DataEquip.root.CalcEquipsParams(musumeFromMusumeUniqueID.avatar_costume, jobTypeFromJobID);
		for (int i = 0; i < musumeBaseParamsFromMusumeUniqueID.Length; i++)
		{
			musumeBaseParamsFromMusumeUniqueID[i] += equipParams[i];
		}
		return musumeBaseParamsFromMusumeUniqueID;
	}

	/// <summary>
	/// Variant that takes an explicit costume set. It keeps the musume's own job type but computes
	/// the bonus from the given costumes instead of the ones worn.
	/// </summary>
	public int[] GetMusumeParamsFromMusumeUniqueID(string musume_unique, avatar_costume_t[] costumes)
	{
		int[] musumeBaseParamsFromMusumeUniqueID = this.GetMusumeBaseParamsFromMusumeUniqueID(musume_unique);
		musume_t musumeFromMusumeUniqueID = this.GetMusumeFromMusumeUniqueID(musume_unique);
		if (musumeFromMusumeUniqueID == null)
		{
			return musumeBaseParamsFromMusumeUniqueID;
		}
		int jobTypeFromJobID = this.GetJobTypeFromJobID(musumeFromMusumeUniqueID.job_id);
		int[] equipParams = vhs_DataEquip.root.CalcEquipsParams(costumes, jobTypeFromJobID);
		for (int i = 0; i < musumeBaseParamsFromMusumeUniqueID.Length; i++)
		{
			musumeBaseParamsFromMusumeUniqueID[i] += equipParams[i];
		}
		return musumeBaseParamsFromMusumeUniqueID;
	}

	/// <summary>
	/// These two use the vhs_DataEquip path. GetParam and GetFormationFromIndex instead use the
	/// GetMusumeParams(string, ...) overload, which also adds CalcJobRate.
	/// </summary>
	public int[] GetMusumeParams()
	{
		return this.GetMusumeParamsFromMusumeUniqueID(this.GetMusumeUniqueID());
	}

	public int[] GetJobMusumeParams(string musume_unique)
	{
		return this.GetMusumeParamsFromMusumeUniqueID(musume_unique);
	}

	/// <summary>
	/// Always returns six fresh avatar_costume_t objects, so slots the musume does not fill keep
	/// their defaults. Fields are copied one by one, so edits to the result do not reach the stored
	/// musume. avatar_costume must hold at most six entries.
	/// </summary>
	public avatar_costume_t[] GetMusumeEquipParams(string musume_unique)
	{
		avatar_costume_t[] array = new avatar_costume_t[6];
		for (int i = 0; i < 6; i++)
		{
			array[i] = new avatar_costume_t();
		}
		musume_t musumeFromMusumeUniqueID = vhs_DataPool.root.GetMusumeFromMusumeUniqueID(musume_unique);
		if (musumeFromMusumeUniqueID != null && musumeFromMusumeUniqueID.avatar_costume != null)
		{
			for (int j = 0; j < musumeFromMusumeUniqueID.avatar_costume.Length; j++)
			{
				array[j].item_id = musumeFromMusumeUniqueID.avatar_costume[j].item_id;
				array[j].costume_unique = musumeFromMusumeUniqueID.avatar_costume[j].costume_unique;
				array[j].level = musumeFromMusumeUniqueID.avatar_costume[j].level;
				array[j].ability = musumeFromMusumeUniqueID.avatar_costume[j].ability;
			}
		}
		return array;
	}

	public string[] GetMyAvatarParts()
	{
		return vhs_DataMiniChara.root.GetMiniCharaPartsFromMusume(this.GetMusume());
	}

	/// <summary>
	/// days counts upward; GetDay turns it into a countdown against the fixed last date of 20.
	/// </summary>
	public int GetCurrentDate()
	{
		musume_t musume = this.GetMusume();
		if (musume == null)
		{
			return -1;
		}
		return musume.days;
	}

	public int GetLastDate()
	{
		return 20;
	}

	/// <summary>
	/// For example, days 1 gives 20 - 1 + 1 = 20, days 20 gives 1 and days 21 gives 0. Without a
	/// musume the result is -1.
	/// </summary>
	public int GetDay()
	{
		musume_t musume = this.GetMusume();
		if (musume == null)
		{
			return -1;
		}
		return this.GetLastDate() - musume.days + 1;
	}

	/// <summary>
	/// During tutorial phase 8 the result is always false. Otherwise it is true once days passes
	/// 20, that is from day 21 on; the -1 returned when there is no musume gives false.
	/// </summary>
	public bool CheckLastDay()
	{
		if (vhs_Controller.root.tutorialController.GetPhase() == 8)
		{
			return false;
		}
		if (this.GetLastDate() < this.GetCurrentDate())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks only at today's talk events, meaning those whose turn equals the current date. Type 11
	/// gives 1, otherwise type 12 gives 2, otherwise 0. Type 11 is checked first, so it wins when
	/// both exist.
	/// </summary>
	public int CheckBattleStatus()
	{
		talkevent_t talkEventFromType = this.GetTalkEventFromType(11, -1);
		if (talkEventFromType != null)
		{
			return 1;
		}
		talkEventFromType = this.GetTalkEventFromType(12, -1);
		if (talkEventFromType != null)
		{
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// For a type 11 event today the result is life minus turn; for example life 15 and turn 12
	/// give 3. A type 12 event today gives 0 and no event gives -1, in the same order as
	/// CheckBattleStatus.
	/// </summary>
	public int GetDateFromTodayToBattle()
	{
		talkevent_t talkEventFromType = this.GetTalkEventFromType(11, -1);
		if (talkEventFromType != null)
		{
			return talkEventFromType.life - talkEventFromType.turn;
		}
		talkEventFromType = this.GetTalkEventFromType(12, -1);
		if (talkEventFromType != null)
		{
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// Category 11 items are counted as costume entries carrying that item id instead of being read
	/// from the item list. The checks on userdata.item run first, so with an empty item list even
	/// equipment counts come out as 0.
	/// </summary>
	public int GetItemNumFromID(int itemid)
	{
		if (DATAPOOL.root.userdata == null)
		{
			return 0;
		}
		if (DATAPOOL.root.userdata.item == null)
		{
			return 0;
		}
		if (DATAPOOL.root.userdata.item.Length == 0)
		{
			return 0;
		}
		staticdata.item itemDataFromId = this.GetItemDataFromId(itemid);
		if (itemDataFromId == null)
		{
			return 0;
		}
		if (itemDataFromId.category == 11)
		{
			return this.GetEquipNumFromId(itemid);
		}
		item_t[] item = DATAPOOL.root.userdata.item;
		int num = item.Length;
		for (int i = 0; i < num; i++)
		{
			if (item[i] != null)
			{
				if (item[i].item_id == itemid)
				{
					return item[i].num;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Reads the puzzle list instead of the item list and returns the num of the first matching
	/// entry.
	/// </summary>
	public int GetSkillItemNumFromID(int itemid)
	{
		if (DATAPOOL.root.userdata == null)
		{
			return 0;
		}
		if (DATAPOOL.root.userdata.puzzle == null)
		{
			return 0;
		}
		if (DATAPOOL.root.userdata.puzzle.Length == 0)
		{
			return 0;
		}
		puzzle_t[] puzzle = DATAPOOL.root.userdata.puzzle;
		int num = puzzle.Length;
		for (int i = 0; i < num; i++)
		{
			if (puzzle[i] != null)
			{
				if (puzzle[i].item_id == itemid)
				{
					return puzzle[i].num;
				}
			}
		}
		return 0;
	}

	public costume_t[] GetEquipParams()
	{
		return DATAPOOL.root.userdata.costume;
	}

	/// <summary>
	/// days of -1 means today. Returns the first event whose type and turn both match, or null when
	/// there are no events.
	/// </summary>
	public talkevent_t GetTalkEventFromType(int talktype, int days = -1)
	{
		talkevent_t[] talkevent = DATAPOOL.root.userdata.talkevent;
		if (talkevent == null || talkevent.Length == 0)
		{
			return null;
		}
		int num = talkevent.Length;
		if (days == -1)
		{
			days = this.GetCurrentDate();
		}
		for (int i = 0; i < num; i++)
		{
			if (talkevent[i].type == talktype && talkevent[i].turn == days)
			{
				return talkevent[i];
			}
		}
		return null;
	}

	public battle_talkevent_t GetBattleFinishTalkEvent()
	{
		if (DATAPOOL.root.turnbattle_result == null)
		{
			return null;
		}
		return DATAPOOL.root.turnbattle_result.battle_talkevent;
	}

	/// <summary>
	/// In tutorial phase 17 the id comes from vhs_DataArbeit.bonuslessonid, which GetLessonList
	/// sets to 903 in that phase; in every other phase it comes from userdata.
	/// </summary>
	public int GetSpecialLessonId()
	{
		if (vhs_Controller.root.tutorialController.GetPhase() == 17)
		{
			return vhs_DataArbeit.root.bonuslessonid;
		}
		return DATAPOOL.root.userdata.splesson_id;
	}

	public costume_t GetMergeEquipResult(string costume_unique)
	{
		if (DATAPOOL.root.equip_grow_result == null)
		{
			return null;
		}
		if (DATAPOOL.root.equip_grow_result.costume_data == null)
		{
			return null;
		}
		if (DATAPOOL.root.equip_grow_result.costume_data.Length == 0)
		{
			return null;
		}
		costume_t[] costume_data = DATAPOOL.root.equip_grow_result.costume_data;
		int num = costume_data.Length;
		for (int i = 0; i < num; i++)
		{
			if (costume_data[i].costume_unique == costume_unique)
			{
				return costume_data[i];
			}
		}
		return null;
	}

	public int GetSchoolLevel()
	{
		return DATAPOOL.root.userdata.level;
	}

	public int GetSchoolExp()
	{
		return DATAPOOL.root.userdata.exp;
	}

	public int GetJobNum()
	{
		if (DATAPOOL.root.userdata.job_musume == null)
		{
			return 0;
		}
		return DATAPOOL.root.userdata.job_musume.Length;
	}

	/// <summary>
	/// Base 10 from _MAX_PUZZLE_ITEM plus purchased extensions, capped at 100: ext_job 20 gives 30
	/// and ext_job 95 gives 100. GetEquipNumLimit works the same way on a base of 50, and
	/// GetSkillNumLimit on a base of 10.
	/// </summary>
	public int GetJobNumLimit()
	{
		int num = vhs_DataPool._MAX_PUZZLE_ITEM + DATAPOOL.root.userdata.ext_job;
		if (num > 100)
		{
			num = 100;
		}
		return num;
	}

	public int GetEquipNum()
	{
		if (DATAPOOL.root.userdata.costume == null)
		{
			return 0;
		}
		return DATAPOOL.root.userdata.costume.Length;
	}

	/// <summary>
	/// Counts costume instances, so two copies of one equip id give 2; the entries must not be
	/// null.
	/// </summary>
	public int GetEquipNumFromId(int equipId)
	{
		if (DATAPOOL.root.userdata.costume == null)
		{
			return 0;
		}
		int num = 0;
		for (int i = 0; i < DATAPOOL.root.userdata.costume.Length; i++)
		{
			if (DATAPOOL.root.userdata.costume[i].item_id == equipId)
			{
				num++;
			}
		}
		return num;
	}

	public int GetEquipNumLimit()
	{
		int num = 50 + DATAPOOL.root.userdata.ext_costume;
		if (num > 100)
		{
			num = 100;
		}
		return num;
	}

	/// <summary>
	/// Counts the expanded list, which has one entry per held unit rather than one per distinct
	/// puzzle id.
	/// </summary>
	public int GetSkillNum()
	{
		List<staticdata.item> puzzleItemFromServer = this.GetPuzzleItemFromServer();
		if (puzzleItemFromServer == null)
		{
			return 0;
		}
		return puzzleItemFromServer.Count;
	}

	public int GetSkillNumLimit()
	{
		int num = vhs_DataPool._MAX_PUZZLE_ITEM + DATAPOOL.root.userdata.ext_puzzle;
		if (num > 100)
		{
			num = 100;
		}
		return num;
	}

	/// <summary>
	/// Both bounds are inclusive and are checked against server time.
	/// </summary>
	public bool CheckTime(long beginseconds, long endseconds)
	{
		long currentTime = vhs_DataPool.root.GetCurrentTime();
		return beginseconds <= currentTime && currentTime <= endseconds;
	}

	/// <summary>
	/// Converts server seconds to local time and buckets the hour: 5-11 gives 0, 12-16 gives 1, and
	/// 17-23 or 0-4 gives 2.
	/// </summary>
	public int GetLoginBonusType()
	{
		long currentTime = vhs_DataPool.root.GetCurrentTime();
		DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		DateTime dateTime = d.AddSeconds((double)currentTime);
		DateTime dateTime2 = dateTime.ToLocalTime();
		int hour = dateTime2.Hour;
		if (5 <= hour && hour <= 11)
		{
			return 0;
		}
		if (12 <= hour && hour <= 16)
		{
			return 1;
		}
		return 2;
	}

	/// <summary>
	/// Before tutorial phase 26 there is no login bonus. Both the current time and the last login
	/// stamp are moved back 14400 seconds (four hours) before conversion to local time, so the day
	/// rolls over at 04:00 local. For example, a last login at 03:00 local on the 5th maps to the
	/// 4th, and now at 05:00 on the 5th maps to the 5th, so the days differ and a bonus is due.
	/// Only the day-of-month numbers are compared.
	/// </summary>
	public bool CheckLoginBonus()
	{
		if (vhs_Controller.root.tutorialController.GetPhase() < 26)
		{
			return false;
		}
		if (DATAPOOL.root.userdata == null)
		{
			return false;
		}
		long currentTime = vhs_DataPool.root.GetCurrentTime();
		currentTime -= 14400L;
		DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		DateTime dateTime = d.AddSeconds((double)currentTime);
		DateTime dateTime2 = dateTime.ToLocalTime();
		int day = dateTime2.Day;
		long stamp_login = DATAPOOL.root.userdata.stamp_login;
		stamp_login -= 14400L;
		d = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		dateTime = d.AddSeconds((double)stamp_login);
		dateTime2 = dateTime.ToLocalTime();
		int day2 = dateTime2.Day;
		return day != day2;
	}

	/// <summary>
	/// Uses the device clock, not server time, and returns whole seconds since the epoch.
	/// </summary>
	public long GetAuthTime()
	{
		DateTime d = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		DateTime utcNow = DateTime.UtcNow;
		return (long)(utcNow - d).TotalSeconds;
	}

	/// <summary>
	/// Integer division by 3600 drops partial hours, so the result is true only after 24 full hours
	/// since vhs_DataLogin.authtime. An authtime of 0 gives false.
	/// </summary>
	public bool CheckAuth()
	{
		if (vhs_DataLogin.authtime == 0L)
		{
			return false;
		}
		long authTime = this.GetAuthTime();
		long num = authTime - vhs_DataLogin.authtime;
		num /= 3600L;
		Debug.Log("CheckAuth( Time: " + num + " )");
		return 23L < num;
	}

	public staticdata.character GetCharacterDataFromID(int id)
	{
		staticdata.character[] sd_character = DATAPOOL.root.sd_character;
		int num = sd_character.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_character[i].ID == id)
			{
				return sd_character[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Walks each character's unlock terms in order. A term of 1 whose value lies in (levelmin,
	/// levelmax] sets the flag, any other nonzero term clears it, zero terms are skipped, and a
	/// term of 1 that is out of range leaves the flag as it was. With terms {1,0} and values {5,0},
	/// the range 4..6 selects the character and the range 5..8 does not. unlock_value must be at
	/// least as long as unlock_term.
	/// </summary>
	public List<staticdata.character> GetNewCharacter(int levelmin, int levelmax)
	{
		staticdata.character[] sd_character = DATAPOOL.root.sd_character;
		List<staticdata.character> list = new List<staticdata.character>();
		for (int i = 0; i < sd_character.Length; i++)
		{
			int num = sd_character[i].unlock_term.Length;
			bool flag = false;
			for (int j = 0; j < num; j++)
			{
				if (sd_character[i].unlock_term[j] != 0)
				{
					if (sd_character[i].unlock_term[j] != 1)
					{
						flag = false;
					}
					else if (levelmin < sd_character[i].unlock_value[j] && sd_character[i].unlock_value[j] <= levelmax)
					{
						flag = true;
					}
				}
			}
			if (flag)
			{
				list.Add(sd_character[i]);
			}
		}
		return list;
	}

	public staticdata.job GetJobFromID(int id)
	{
		staticdata.job[] sd_job = DATAPOOL.root.sd_job;
		int num = sd_job.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_job[i].ID == id)
			{
				return sd_job[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Two-step lookup: the character row gives jobid, which is then found in the job table.
	/// </summary>
	public staticdata.job GetCharacterJobFromID(int id)
	{
		staticdata.character characterDataFromID = this.GetCharacterDataFromID(id);
		if (characterDataFromID == null)
		{
			return null;
		}
		return this.GetJobFromID(characterDataFromID.jobid);
	}

	public staticdata.jobendtext GetJobEndingFromID(int id)
	{
		staticdata.jobendtext[] sd_jobendtext = DATAPOOL.root.sd_jobendtext;
		int num = sd_jobendtext.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_jobendtext[i].ID == id)
			{
				return sd_jobendtext[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Maps an unlock id to a job ID, or -1 when no job carries that unlock id.
	/// </summary>
	public int GetJobIDFromUnlockID(int unlockid)
	{
		staticdata.job[] sd_job = DATAPOOL.root.sd_job;
		int num = sd_job.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_job[i].unlock_id == unlockid)
			{
				return sd_job[i].ID;
			}
		}
		return -1;
	}

	public staticdata.equip GetEquipDataFromID(int id)
	{
		staticdata.equip[] sd_equip = DATAPOOL.root.sd_equip;
		int num = sd_equip.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_equip[i].ID == id)
			{
				return sd_equip[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Rows are keyed by level; growthtable picks the column in each row's exp and riserate arrays.
	/// </summary>
	public int GetEquipExpFromLevel(int level, int growthtable)
	{
		staticdata.equiplevel[] sd_equiplevel = DATAPOOL.root.sd_equiplevel;
		int num = sd_equiplevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_equiplevel[i].ID == level)
			{
				return sd_equiplevel[i].exp[growthtable];
			}
		}
		return 0;
	}

	public int GetEquipRateFromLevel(int level, int growthtable)
	{
		staticdata.equiplevel[] sd_equiplevel = DATAPOOL.root.sd_equiplevel;
		int num = sd_equiplevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_equiplevel[i].ID == level)
			{
				return sd_equiplevel[i].riserate[growthtable];
			}
		}
		return 0;
	}

	/// <summary>
	/// Walks the rows in table order and keeps the last level whose exp threshold has been reached,
	/// so rows must be sorted by ascending exp. With thresholds 0, 100 and 250 for levels 1 to 3,
	/// exp 180 gives level 2, and exp below the first row stays at level 1. GetBuildingLevelFromExp
	/// and GetJobLevelFromExp follow the same scheme.
	/// </summary>
	public int GetEquipLevelFromExp(int exp, int growthtable)
	{
		int result = 1;
		staticdata.equiplevel[] sd_equiplevel = DATAPOOL.root.sd_equiplevel;
		int num2 = sd_equiplevel.Length;
		for (int i = 0; i < num2; i++)
		{
			if (exp < sd_equiplevel[i].exp[growthtable])
			{
				break;
			}
			result = sd_equiplevel[i].ID;
		}
		return result;
	}

	/// <summary>
	/// First looks for an event running now. If none is found, it moves each start 86400 seconds
	/// earlier, so an event opening within the next day is already reported. 0 means no festival.
	/// </summary>
	public int GetCurrentFestivalID()
	{
		staticdata.eventtheme[] sd_eventtheme = DATAPOOL.root.sd_eventtheme;
		if (sd_eventtheme == null)
		{
			Debug.Log("Festival == null ");
			return 0;
		}
		for (int i = 0; i < sd_eventtheme.Length; i++)
		{
			if (this.CheckTime(sd_eventtheme[i].begin, sd_eventtheme[i].end))
			{
				return sd_eventtheme[i].ID;
			}
		}
		for (int j = 0; j < sd_eventtheme.Length; j++)
		{
			if (this.CheckTime(sd_eventtheme[j].begin - 86400L, sd_eventtheme[j].end))
			{
				return sd_eventtheme[j].ID;
			}
		}
		Debug.Log("GetCurrentFestivalID( none )");
		return 0;
	}

	/// <summary>
	/// An id of 0 means the current festival.
	/// </summary>
	public staticdata.eventtheme GetFestivalDataFromID(int id = 0)
	{
		if (id == 0)
		{
			id = this.GetCurrentFestivalID();
		}
		staticdata.eventtheme[] sd_eventtheme = DATAPOOL.root.sd_eventtheme;
		for (int i = 0; i < sd_eventtheme.Length; i++)
		{
			if (sd_eventtheme[i].ID == id)
			{
				return sd_eventtheme[i];
			}
		}
		return null;
	}

	/// <summary>
	/// True when equipid appears in the festival's sp_bonus_id list.
	/// </summary>
	public bool CheckSpecialEquipForFestival(int equipid, int festivalid = 0)
	{
		staticdata.eventtheme festivalDataFromID = this.GetFestivalDataFromID(festivalid);
		if (festivalDataFromID == null || festivalDataFromID.sp_bonus_id == null || festivalDataFromID.sp_bonus_id.Length == 0)
		{
			return false;
		}
		for (int i = 0; i < festivalDataFromID.sp_bonus_id.Length; i++)
		{
			if (festivalDataFromID.sp_bonus_id[i] == equipid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks all six slots of the copy from GetMusumeEquipParams; an item_id of 0 marks an empty
	/// slot.
	/// </summary>
	public bool CheckSpecialJobForFestival(string musume_unique, int festivalid = 0)
	{
		avatar_costume_t[] musumeEquipParams = this.GetMusumeEquipParams(musume_unique);
		if (musumeEquipParams == null)
		{
			return false;
		}
		for (int i = 0; i < 6; i++)
		{
			if (musumeEquipParams[i] != null && musumeEquipParams[i].item_id != 0)
			{
				bool result = this.CheckSpecialEquipForFestival(musumeEquipParams[i].item_id, festivalid);
				if (result)
				{
					return true;
				}
			}
		}
		return false;
	}

	public string[] GetFormation()
	{
		return DATAPOOL.root.userdata.formation;
	}

	/// <summary>
	/// An index past the end gives null instead of throwing; negative indexes are not checked.
	/// </summary>
	public string GetFormationJobIndex(int index)
	{
		string[] formation = this.GetFormation();
		if (formation == null)
		{
			return null;
		}
		if (formation.Length <= index)
		{
			return null;
		}
		return formation[index];
	}

	/// <summary>
	/// The leader is slot 0 of the server formation.
	/// </summary>
	public musume_t GetLeader()
	{
		string formationJobIndex = this.GetFormationJobIndex(0);
		if (formationJobIndex == null)
		{
			return null;
		}
		return this.GetMusumeFromMusumeUniqueID(formationJobIndex);
	}

	public staticdata.friendsupport[] GetSDFriendSupport()
	{
		return DATAPOOL.root.sd_friendsupport;
	}

	public staticdata.friendsupport GetSDFriendSupportFromId(int id)
	{
		staticdata.friendsupport[] sDFriendSupport = this.GetSDFriendSupport();
		int num = sDFriendSupport.Length;
		for (int i = 0; i < num; i++)
		{
			if (sDFriendSupport[i].ID == id)
			{
				return sDFriendSupport[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Scans from the end for the last tier whose support_num is at or below num, so tiers must be
	/// in ascending support_num order. With tiers at 0, 5 and 10, num 7 returns the tier at 5.
	/// </summary>
	public staticdata.friendsupport GetFriendSupportFromNum(int num)
	{
		staticdata.friendsupport[] sDFriendSupport = this.GetSDFriendSupport();
		for (int i = sDFriendSupport.Length - 1; 0 <= i; i--)
		{
			if (sDFriendSupport[i].support_num <= num)
			{
				return sDFriendSupport[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The next tier is looked up as ID plus one, so tier IDs must be consecutive. When no tier has
	/// been reached yet, ID 1 is used.
	/// </summary>
	public staticdata.friendsupport GetNextFriendSupportFromNum(int num)
	{
		staticdata.friendsupport friendSupportFromNum = this.GetFriendSupportFromNum(num);
		int num2 = 1;
		if (friendSupportFromNum != null)
		{
			num2 = friendSupportFromNum.ID + 1;
		}
		return this.GetSDFriendSupportFromId(num2);
	}

	/// <summary>
	/// Keeps only announcements running now and orders them with SortForAnnounce.
	/// </summary>
	public staticdata.announcelist[] GetAnnounceList()
	{
		List<staticdata.announcelist> list = new List<staticdata.announcelist>();
		staticdata.announcelist[] sd_announcelist = DATAPOOL.root.sd_announcelist;
		for (int i = 0; i < sd_announcelist.Length; i++)
		{
			if (this.CheckTime(sd_announcelist[i].begin, sd_announcelist[i].end))
			{
				list.Add(sd_announcelist[i]);
			}
		}
		list.Sort(new Comparison<staticdata.announcelist>(this.SortForAnnounce));
		return list.ToArray();
	}

	/// <summary>
	/// Entries with a non-empty banner sort before entries without one; among equals, the higher
	/// sortid comes first.
	/// </summary>
	private int SortForAnnounce(staticdata.announcelist a, staticdata.announcelist b)
	{
		int num = 0;
		if (a.banner != null && a.banner != string.Empty && (b.banner == null || b.banner == string.Empty))
		{
			num = -1;
		}
		if (b.banner != null && b.banner != string.Empty && (a.banner == null || a.banner == string.Empty))
		{
			num = 1;
		}
		if (num != 0)
		{
			return num;
		}
		return b.sortid.CompareTo(a.sortid);
	}

	/// <summary>
	/// eindex selects a slot in the six-slot copy; the matching costume_t is then found by
	/// costume_unique in the user's costume list.
	/// </summary>
	public costume_t GetEquipForMusume(int eindex, string musume_unique)
	{
		avatar_costume_t[] musumeEquipParams = this.GetMusumeEquipParams(musume_unique);
		if (musumeEquipParams == null)
		{
			return null;
		}
		if (musumeEquipParams[eindex] == null)
		{
			return null;
		}
		costume_t[] equipParams = this.GetEquipParams();
		for (int i = 0; i < equipParams.Length; i++)
		{
			if (equipParams[i].costume_unique == musumeEquipParams[eindex].costume_unique)
			{
				return equipParams[i];
			}
		}
		return null;
	}

	public staticdata.equip GetEquipFromID(int id)
	{
		staticdata.equip[] sd_equip = DATAPOOL.root.sd_equip;
		for (int i = 0; i < sd_equip.Length; i++)
		{
			if (sd_equip[i].ID == id)
			{
				return sd_equip[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Each stat in the equip's add list is scaled by the level's rise rate as a percent and
	/// truncated: add 40 at rate 25 gives (int)(40 * 1.25) = 50. A missing equip gives all zeros,
	/// and add must have at most five entries.
	/// </summary>
	public int[] CalcEquipParams(int id, int level = 1)
	{
		int[] array = new int[5];
		array[0] = 0;
		array[1] = 0;
		array[2] = 0;
		array[3] = 0;
		array[4] = 0;
		staticdata.equip equipFromID = this.GetEquipFromID(id);
		if (equipFromID == null)
		{
			return array;
		}
		int growthtable = equipFromID.growthtable;
		float num = (float)this.GetEquipRateFromLevel(level, growthtable);
		for (int i = 0; i < equipFromID.add.Length; i++)
		{
			if (equipFromID.add == null)
			{
				break;
			}
			if (equipFromID.add[i] == null)
			{
				break;
			}
			float num2 = (float)equipFromID.add[i].num * (1f + num / 100f);
			array[i] = (int)num2;
		}
		return array;
	}

	public staticdata.battleability GetAbilityDataFromID(int id)
	{
		staticdata.battleability[] sd_battleability = DATAPOOL.root.sd_battleability;
		int num = sd_battleability.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_battleability[i].ID == id)
			{
				return sd_battleability[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Only the job's first ability is used.
	/// </summary>
	public staticdata.battleability GetAbilityDataFromJobData(staticdata.job jobdata)
	{
		int id = jobdata.ability[0];
		return this.GetAbilityDataFromID(id);
	}

	/// <summary>
	/// Performs the same search as GetAbilityDataFromID.
	/// </summary>
	public staticdata.battleability GetSDBattleAbilithID(int id)
	{
		staticdata.battleability[] sd_battleability = DATAPOOL.root.sd_battleability;
		int num = sd_battleability.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_battleability[i].ID == id)
			{
				return sd_battleability[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Before tutorial phase 11 only building 3 is visible, and any other id gives null.
	/// </summary>
	public building_t GetBuildingParamFromID(int id)
	{
		building_t[] info = DATAPOOL.root.building_enum_result.info;
		if (info == null)
		{
			return null;
		}
		if (info.Length == 0)
		{
			return null;
		}
		int num = info.Length;
		for (int i = 0; i < num; i++)
		{
			if (vhs_Controller.root.tutorialController.GetPhase() < 11 && info[i].building_id != 3)
			{
				continue;
			}
			if (info[i].building_id == id)
			{
				return info[i];
			}
		}
		return null;
	}

	public staticdata.building[] GetBuildingData()
	{
		return DATAPOOL.root.sd_building;
	}

	public staticdata.building GetSDBuildingDataFromID(int id)
	{
		staticdata.building[] buildingData = this.GetBuildingData();
		int num = buildingData.Length;
		for (int i = 0; i < num; i++)
		{
			if (buildingData[i].ID == id)
			{
				return buildingData[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Pairs the master row with the user's exp for that building; the result is null if the user
	/// has no such building.
	/// </summary>
	public BuildingData GetBuildingDataFromID(int id)
	{
		building_t buildingParamFromID = this.GetBuildingParamFromID(id);
		if (buildingParamFromID == null)
		{
			return null;
		}
		staticdata.building[] buildingData = this.GetBuildingData();
		int num = buildingData.Length;
		for (int i = 0; i < num; i++)
		{
			if (buildingData[i].ID == id)
			{
				return new BuildingData(buildingData[i], buildingParamFromID.exp);
			}
		}
		return null;
	}

	public int GetBuildingLevelFromExp(int exp, int growthtable = 0)
	{
		int result = 1;
		staticdata.buildinglevel[] sd_buildinglevel = DATAPOOL.root.sd_buildinglevel;
		int num2 = sd_buildinglevel.Length;
		for (int i = 0; i < num2; i++)
		{
			if (exp < sd_buildinglevel[i].exp[growthtable])
			{
				break;
			}
			result = sd_buildinglevel[i].ID;
		}
		return result;
	}

	/// <summary>
	/// Returns the exp threshold for a level; if the level is not in the table, the last row's
	/// value is returned.
	/// </summary>
	public int GetBuildingExpFromLevel(int level, int growthtable = 0)
	{
		int result = 0;
		staticdata.buildinglevel[] sd_buildinglevel = DATAPOOL.root.sd_buildinglevel;
		int num = sd_buildinglevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (level == sd_buildinglevel[i].ID)
			{
				return sd_buildinglevel[i].exp[growthtable];
			}
			result = sd_buildinglevel[i].exp[growthtable];
		}
		return result;
	}

	/// <summary>
	/// Returns the building image index for the level, or 0 when the level is absent.
	/// </summary>
	public int GetBuildingImageFromLevel(int level, int growthtable = 0)
	{
		staticdata.buildinglevel[] sd_buildinglevel = DATAPOOL.root.sd_buildinglevel;
		int num = sd_buildinglevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (level == sd_buildinglevel[i].ID)
			{
				return sd_buildinglevel[i].building[growthtable];
			}
		}
		return 0;
	}

	/// <summary>
	/// During the tutorial the bonus comes from the master table, with the same last-row fallback
	/// as GetBuildingExpFromLevel. Otherwise it is read from the server's part-time job result, not
	/// from level.
	/// </summary>
	public int GetBuildingMoneyBonusFromLevel(int level, int growthtable = 0)
	{
		if (vhs_Controller.root.tutorialController.CheckTutorial())
		{
			int result = 0;
			staticdata.buildinglevel[] sd_buildinglevel = DATAPOOL.root.sd_buildinglevel;
			int num = sd_buildinglevel.Length;
			for (int i = 0; i < num; i++)
			{
				if (level == sd_buildinglevel[i].ID)
				{
					return sd_buildinglevel[i].moneybonus[growthtable];
				}
				result = sd_buildinglevel[i].moneybonus[growthtable];
			}
			return result;
		}
		return DATAPOOL.root.parttimejob_enum_result.buildinglevel.moneybonus;
	}

	/// <summary>
	/// Splits between tutorial and server data in the same way as GetBuildingMoneyBonusFromLevel,
	/// here for the drop bonus.
	/// </summary>
	public int GetBuildingDropBonusFromLevel(int level, int growthtable = 0)
	{
		if (vhs_Controller.root.tutorialController.CheckTutorial())
		{
			int result = 0;
			staticdata.buildinglevel[] sd_buildinglevel = DATAPOOL.root.sd_buildinglevel;
			int num = sd_buildinglevel.Length;
			for (int i = 0; i < num; i++)
			{
				if (level == sd_buildinglevel[i].ID)
				{
					return sd_buildinglevel[i].dropbonus[growthtable];
				}
				result = sd_buildinglevel[i].dropbonus[growthtable];
			}
			return result;
		}
		return DATAPOOL.root.parttimejob_enum_result.buildinglevel.dropbonus;
	}

	public staticdata.gacha GetGachaDataFromID(int id)
	{
		staticdata.gacha[] sd_gacha = DATAPOOL.root.sd_gacha;
		int num = sd_gacha.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_gacha[i].ID == id)
			{
				return sd_gacha[i];
			}
		}
		return null;
	}

	public List<staticdata.gacha> GetGachaDataListFromListType(int listType)
	{
		staticdata.gacha[] sd_gacha = DATAPOOL.root.sd_gacha;
		List<staticdata.gacha> list = new List<staticdata.gacha>();
		int num = sd_gacha.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_gacha[i].list == listType)
			{
				list.Add(sd_gacha[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns 0 before userdata loads.
	/// </summary>
	public int GetTutorialPhase()
	{
		if (DATAPOOL.root.userdata == null)
		{
			return 0;
		}
		return DATAPOOL.root.userdata.tutorial_step;
	}

	public adventuredata_t[] GetTutorialAdventure(int id)
	{
		adventuredata_t[] result = null;
		talkdata_bulk_t[] talkdata_bulk = DATAPOOL.root.talkdata_bulk;
		int num = talkdata_bulk.Length;
		for (int i = 0; i < num; i++)
		{
			if (talkdata_bulk[i].id == id)
			{
				result = talkdata_bulk[i].data;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Resets the tutorial stats and formations for a second tutorial pass, counts one more
	/// graduated musume, sets the win count to 1 and resets the debug schedule. Items, equipment
	/// and job musume lists are kept.
	/// </summary>
	public void InitializeFor2nd()
	{
		this._tutorialdate = 0;
		this._tutorialmoney = 10000;
		this._tutorialstress = 0;
		this._tutorialapnow = 100;
		this._tutorialapmax = 100;
		this._tutoriallight = 50;
		this._tutorialfavorability = 50;
		this._tutorialbehavior = 50;
		this._tutorialparam = new int[5];
		this._tutorialforms = new string[][]
		{
			new string[]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			},
			new string[]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			},
			new string[]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			},
			new string[]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			},
			new string[]
			{
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty,
				string.Empty
			}
		};
		this._tutorialformcurrent = 0;
		this._tutorialmusumecount++;
		this._tutorialWinCount = 1;
		vhs_DataDebugSchedule.root.SetInitializeFor2nd();
	}

	public void AddTutorialMusume(musume_t musume)
	{
		if (this._tutorialjobs.Count >= vhs_DataPool._MAX_MUSUME)
		{
			return;
		}
		this._tutorialjobs.Add(musume);
	}

	/// <summary>
	/// Removes only the first entry with this id.
	/// </summary>
	public void RemoveTutorialMusume(string musume_unique)
	{
		int index = -1;
		for (int i = 0; i < this._tutorialjobs.Count; i++)
		{
			if (this._tutorialjobs[i].musume_unique == musume_unique)
			{
				index = i;
				break;
			}
		}
		if (index != -1)
		{
			this._tutorialjobs.RemoveAt(index);
		}
	}

	public List<musume_t> GetTutorialJobs()
	{
		return this._tutorialjobs;
	}

	/// <summary>
	/// A unique id is the equip ID followed by a running counter; for example equip 123 with
	/// counter 4 gives "1234", and stamp records the counter. An id of -1 and a full list are
	/// ignored. The equip id must exist, since its growthtable is read.
	/// </summary>
	public void AddTutorialEquip(int id, string musume_unique = "", int exp = 0)
	{
		if (this._tutorialequips.Count >= vhs_DataPool._MAX_EQUIP)
		{
			return;
		}
		if (id == -1)
		{
			return;
		}
		staticdata.equip equipFromID = this.GetEquipFromID(id);
		int equipLevelFromExp = this.GetEquipLevelFromExp(exp, equipFromID.growthtable);
		costume_t costume_t = new costume_t();
		costume_t.costume_unique = equipFromID.ID.ToString() + this._tutorial_equip_unique_num.ToString();
		costume_t.item_id = equipFromID.ID;
		costume_t.level = equipLevelFromExp;
		costume_t.exp = exp;
		costume_t.musume_unique = musume_unique;
		costume_t.stamp = this._tutorial_equip_unique_num;
		this._tutorialequips.Add(costume_t);
		this._tutorial_equip_unique_num++;
	}

	public void ReleaseTutorialEquip(string costume_unique)
	{
		int index = -1;
		int count = this._tutorialequips.Count;
		for (int i = 0; i < count; i++)
		{
			if (this._tutorialequips[i].costume_unique == costume_unique)
			{
				index = i;
				break;
			}
		}
		if (index != -1)
		{
			this._tutorialequips.RemoveAt(index);
		}
	}

	public List<costume_t> GetTutorialEquip()
	{
		return this._tutorialequips;
	}

	public void SetTutorialDate(int value)
	{
		this._tutorialdate = value;
	}

	/// <summary>
	/// Subtracts the value, so the tutorial date counts down.
	/// </summary>
	public void UpdateTutorialDate(int value)
	{
		this._tutorialdate -= value;
	}

	public void DebugForceUpdateTutorialDate(int value)
	{
		this._tutorialdate = value;
	}

	/// <summary>
	/// Clamped at 0 from below, with no upper limit.
	/// </summary>
	public void UpdateTutorialMoney(int value)
	{
		this._tutorialmoney += value;
		if (this._tutorialmoney < 0)
		{
			this._tutorialmoney = 0;
		}
	}

	public void DebugForceUpdateTutorialMoney(int value)
	{
		this._tutorialmoney = value;
		if (this._tutorialmoney < 0)
		{
			this._tutorialmoney = 0;
		}
	}

	public void UpdateTutorialGachaPoint(int value)
	{
		this._tutorialgachapoint += value;
		if (this._tutorialgachapoint < 0)
		{
			this._tutorialgachapoint = 0;
		}
	}

	public void UpdateTutorialStress(int value)
	{
		this._tutorialstress += value;
		if (this._tutorialstress < 0)
		{
			this._tutorialstress = 0;
		}
		if (this._tutorialstress > 100)
		{
			this._tutorialstress = 100;
		}
	}

	public void DebugForceUpdateTutorialStress(int value)
	{
		this._tutorialstress = value;
		if (this._tutorialstress < 0)
		{
			this._tutorialstress = 0;
		}
		if (this._tutorialstress > 100)
		{
			this._tutorialstress = 100;
		}
	}

	public void UpdateTutorialAp(int value)
	{
		this._tutorialapnow += value;
		if (this._tutorialapnow < 0)
		{
			this._tutorialapnow = 0;
		}
		if (this._tutorialapnow > this._tutorialapmax)
		{
			this._tutorialapnow = 100;
		}
	}

	public void DebugForceUpdateTutorialAp(int value)
	{
		this._tutorialapnow = value;
		if (this._tutorialapnow < 0)
		{
			this._tutorialapnow = 0;
		}
		if (this._tutorialapnow > this._tutorialapmax)
		{
			this._tutorialapnow = 100;
		}
	}

	/// <summary>
	/// Floors each stat at -10 with no ceiling; index must be 0..4.
	/// </summary>
	public void UpdateTutorialParam(int index, int value)
	{
		this._tutorialparam[index] += value;
		if (this._tutorialparam[index] < -10)
		{
			this._tutorialparam[index] = -10;
		}
	}

	/// <summary>
	/// Items of item_type 100 are capped at _MAX_PUZZLE_ITEM units in total: holding 8 and adding 5
	/// adds only 2, and holding 10 adds none. Removals, where num is 0 or less, skip the cap. An
	/// existing entry is adjusted and floored at 0; otherwise a new entry is appended.
	/// </summary>
	public void UpdateTutorialItem(int itemid, int num)
	{
		int count = this._tutorialitems.Count;
		int index = -1;
		for (int i = 0; i < count; i++)
		{
			if (this._tutorialitems[i].item_id == itemid)
			{
				index = i;
				break;
			}
		}
		staticdata.item sDItemID = this.GetSDItemID(itemid);
		if (sDItemID.item_type == 100 && num > 0)
		{
			int num2 = this.CheckTutorialPuzzleItemNum();
			if (num2 >= vhs_DataPool._MAX_PUZZLE_ITEM)
			{
				return;
			}
			if (num2 + num >= vhs_DataPool._MAX_PUZZLE_ITEM)
			{
				num = vhs_DataPool._MAX_PUZZLE_ITEM - num2;
			}
		}
		if (index != -1)
		{
			this._tutorialitems[index].num += num;
			if (this._tutorialitems[index].num < 0)
			{
				this._tutorialitems[index].num = 0;
			}
		}
		else
		{
			item_t item_t = new item_t();
			item_t.item_id = itemid;
			item_t.num = num;
			this._tutorialitems.Add(item_t);
		}
	}

	/// <summary>
	/// Sums units over item_type 100 entries; every item id must exist in sd_item.
	/// </summary>
	public int CheckTutorialPuzzleItemNum()
	{
		int num = 0;
		for (int i = 0; i < this._tutorialitems.Count; i++)
		{
			staticdata.item sDItemID = this.GetSDItemID(this._tutorialitems[i].item_id);
			if (sDItemID.item_type == 100)
			{
				num += this._tutorialitems[i].num;
			}
		}
		return num;
	}

	/// <summary>
	/// Flattens the held puzzle units into a fixed 10-slot list of item ids, repeating an id once
	/// per unit and padding with 0. Holding 2 of id A and 1 of id B gives A, A, B, 0 and so on. The
	/// cap in UpdateTutorialItem keeps the total within 10.
	/// </summary>
	public int[] GetTutorialPuzzleItemList()
	{
		int[] array = new int[vhs_DataPool._MAX_PUZZLE_ITEM];
		int num = 0;
		for (int i = 0; i < this._tutorialitems.Count; i++)
		{
			staticdata.item sDItemID = this.GetSDItemID(this._tutorialitems[i].item_id);
			if (sDItemID.item_type == 100)
			{
				for (int j = 0; j < this._tutorialitems[i].num; j++)
				{
					array[num] = this._tutorialitems[i].item_id;
					num++;
				}
			}
		}
		for (int k = num; k < vhs_DataPool._MAX_PUZZLE_ITEM; k++)
		{
			array[k] = 0;
		}
		return array;
	}

	/// <summary>
	/// First unequips whatever this musume wears of the same equiptype, then equips costume_unique;
	/// an empty costume_unique only unequips. The order matters: if the loops were reversed, the
	/// newly equipped item would be unequipped as well.
	/// </summary>
	public void UpdateTutorialEquip(int equiptype, string costume_unique, string musume_unique)
	{
		for (int i = 0; i < this._tutorialequips.Count; i++)
		{
			if (this._tutorialequips[i].musume_unique == musume_unique)
			{
				staticdata.equip equipFromID = this.GetEquipFromID(this._tutorialequips[i].item_id);
				if (equipFromID != null)
				{
					if (equipFromID.equiptype == equiptype)
					{
						this._tutorialequips[i].musume_unique = string.Empty;
					}
				}
			}
		}
		if (costume_unique == string.Empty)
		{
			return;
		}
		for (int j = 0; j < this._tutorialequips.Count; j++)
		{
			if (this._tutorialequips[j].costume_unique == costume_unique)
			{
				this._tutorialequips[j].musume_unique = musume_unique;
			}
		}
	}

	/// <summary>
	/// Unequips every tutorial equip worn by this musume.
	/// </summary>
	public void UpdateReleaseEquip(string musume_unique)
	{
		for (int i = 0; i < this._tutorialequips.Count; i++)
		{
			if (this._tutorialequips[i].musume_unique == musume_unique)
			{
				this._tutorialequips[i].musume_unique = string.Empty;
			}
		}
	}

	public void UpdateCurrentFormation(int findex)
	{
		this._tutorialformcurrent = findex;
	}

	/// <summary>
	/// findex picks the formation row and mindex the slot within it.
	/// </summary>
	public void UpdateFormation(int findex, int mindex, string mid)
	{
		this._tutorialforms[findex][mindex] = mid;
	}

	public void UpdateTutorialBattleFinish()
	{
		this._tutorialbattlefinish = true;
	}

	public int GetGraduationMusumeCount()
	{
		return this._tutorialmusumecount;
	}

	public int[] GetTutorialParam()
	{
		return this._tutorialparam;
	}

	public void SetTutorialParam(int[] param)
	{
		this._tutorialparam = param;
	}

	/// <summary>
	/// Clamps to 0..100 after adding.
	/// </summary>
	public void UpdateLight(int value)
	{
		this._tutoriallight += value;
		if (this._tutoriallight > 100)
		{
			this._tutoriallight = 100;
		}
		if (this._tutoriallight < 0)
		{
			this._tutoriallight = 0;
		}
	}

	public void SetLight(int value)
	{
		this._tutoriallight = value;
		if (this._tutoriallight > 100)
		{
			this._tutoriallight = 100;
		}
		if (this._tutoriallight < 0)
		{
			this._tutoriallight = 0;
		}
	}

	public void UpdateFavorability(int value)
	{
		this._tutorialfavorability += value;
		if (this._tutorialfavorability > 100)
		{
			this._tutorialfavorability = 100;
		}
		if (this._tutorialfavorability < 0)
		{
			this._tutorialfavorability = 0;
		}
	}

	public int GetFavorability()
	{
		return this._tutorialfavorability;
	}

	public void SetFavorability(int value)
	{
		this._tutorialfavorability = value;
		if (this._tutorialfavorability > 100)
		{
			this._tutorialfavorability = 100;
		}
		if (this._tutorialfavorability < 0)
		{
			this._tutorialfavorability = 0;
		}
	}

	public void UpdateBehavior(int value)
	{
		this._tutorialbehavior += value;
		if (this._tutorialbehavior > 100)
		{
			this._tutorialbehavior = 100;
		}
		if (this._tutorialbehavior < 0)
		{
			this._tutorialbehavior = 0;
		}
	}

	public void SetBehavior(int value)
	{
		this._tutorialbehavior = value;
		if (this._tutorialbehavior > 100)
		{
			this._tutorialbehavior = 100;
		}
		if (this._tutorialbehavior < 0)
		{
			this._tutorialbehavior = 0;
		}
	}

	/// <summary>
	/// Uses the same bands as GetMusumeImageFromFavorability and GetMusumeImage: 0-19, 20-39,
	/// 40-60, 61-80 and 81-100, with the 40-60 key as the fallback.
	/// </summary>
	public string GetFaceImageFromFavorability()
	{
		if (0 <= this._tutorialfavorability && this._tutorialfavorability <= 19)
		{
			return "bg_face03";
		}
		if (20 <= this._tutorialfavorability && this._tutorialfavorability <= 39)
		{
			return "bg_face04";
		}
		if (40 <= this._tutorialfavorability && this._tutorialfavorability <= 60)
		{
			return "bg_face01";
		}
		if (61 <= this._tutorialfavorability && this._tutorialfavorability <= 80)
		{
			return "bg_face02";
		}
		if (81 <= this._tutorialfavorability && this._tutorialfavorability <= 100)
		{
			return "bg_face06";
		}
		return "bg_face01";
	}

	public string GetMusumeImageFromFavorability()
	{
		if (0 <= this._tutorialfavorability && this._tutorialfavorability <= 19)
		{
			return "st_3100013";
		}
		if (20 <= this._tutorialfavorability && this._tutorialfavorability <= 39)
		{
			return "st_3100014";
		}
		if (40 <= this._tutorialfavorability && this._tutorialfavorability <= 60)
		{
			return "st_3100011";
		}
		if (61 <= this._tutorialfavorability && this._tutorialfavorability <= 80)
		{
			return "st_3100012";
		}
		if (81 <= this._tutorialfavorability && this._tutorialfavorability <= 100)
		{
			return "st_3100016";
		}
		return "st_3100011";
	}

	/// <summary>
	/// Builds a throwaway musume_t for job diagnosis from the base params (including tutorial
	/// offsets while in the tutorial) plus the local light, favorability and behavior. param_1003
	/// keeps its default. A main musume must exist.
	/// </summary>
	public musume_t GetMusumeForJobDiagnose()
	{
		string musume_unique = this.GetMusume().musume_unique;
		int[] musumeBaseParams = this.GetMusumeBaseParams(musume_unique);
		return new musume_t
		{
			param_1 = musumeBaseParams[0],
			param_2 = musumeBaseParams[1],
			param_3 = musumeBaseParams[2],
			param_4 = musumeBaseParams[3],
			param_5 = musumeBaseParams[4],
			param_1001 = this._tutoriallight,
			param_1002 = this._tutorialfavorability,
			param_1004 = this._tutorialbehavior
		};
	}

	/// <summary>
	/// In the tutorial a bonus building is picked locally from ids 2, 3 and 10, and its bonus type
	/// follows the date: an even date gives 1 and an odd date gives 2. Outside the tutorial the
	/// server's random_building_bonus is applied, or nothing when it is absent. Both paths clear
	/// the bonus list before adding.
	/// </summary>
	public void SetBonusBuilding()
	{
		if (vhs_Controller.root.tutorialController.CheckTutorial())
		{
			int[] array = new int[]
			{
				2,
				3,
				vhs_DataPool._MAX_PUZZLE_ITEM
			};
			for (int i = 0; i < array.Length; i++)
			{
				// The integer Random.Range excludes its upper bound, so each slot is swapped with
				// slot 0 or slot 1 only.
				int num = UnityEngine.Random.Range(0, array.Length - 1);
				int num2 = array[num];
				array[num] = array[i];
				array[i] = num2;
			}
			vhs_DataArbeit.root.InitializeBonusBuilding();
			int[] array2 = new int[]
			{
				1,
				2
			};
			int num3 = vhs_DataPool.root.GetCurrentDate() % 2;
			vhs_DataArbeit.root.AddBonusBilding(array[0], array2[num3]);
		}
		else
		{
			vhs_DataArbeit.root.InitializeBonusBuilding();
			random_building_bonus_t random_building_bonus = DATAPOOL.root.userdata.random_building_bonus;
			if (random_building_bonus == null)
			{
				return;
			}
			vhs_DataArbeit.root.AddBonusBilding(random_building_bonus.building_id, random_building_bonus.bonus_type);
		}
	}

	public string GetUserName()
	{
		return DATAPOOL.root.userdata.name;
	}

	/// <summary>
	/// Gacha points are the count of item 996.
	/// </summary>
	public int GetGachaPoint()
	{
		return this.GetItemNumFromID(996);
	}

	/// <summary>
	/// Returns the number of whole draws affordable: 1000 points give 1000 / 300 = 3. The result is
	/// capped at 99.
	/// </summary>
	public int GetGachaCount()
	{
		int num = vhs_DataPool.root.GetGachaPoint() / vhs_DataPool._COST_GACHA_POINT;
		if (num > vhs_DataPool._MAX_EQUIP)
		{
			num = vhs_DataPool._MAX_EQUIP;
		}
		return num;
	}

	public int GetPresentCount()
	{
		return DATAPOOL.root.userdata.present_count;
	}

	/// <summary>
	/// Current capacity per category without the 100 cap: 3 uses ext_costume on a base of 50, while
	/// 4, 5 and 6 use ext_job, ext_friend and ext_puzzle on a base of 10. Other categories give 0.
	/// </summary>
	public int GetNumLimitNow(int category)
	{
		int result = 0;
		switch (category)
		{
		case 3:
			result = 50 + DATAPOOL.root.userdata.ext_costume;
			break;
		case 4:
			result = vhs_DataPool._MAX_PUZZLE_ITEM + DATAPOOL.root.userdata.ext_job;
			break;
		case 5:
			result = vhs_DataPool._MAX_PUZZLE_ITEM + DATAPOOL.root.userdata.ext_friend;
			break;
		case 6:
			result = vhs_DataPool._MAX_PUZZLE_ITEM + DATAPOOL.root.userdata.ext_puzzle;
			break;
		}
		return result;
	}

	/// <summary>
	/// Ceiling for the same four categories: 100 each, and 0 for anything else.
	/// </summary>
	public int GetNumLimitMax(int category)
	{
		int result = 0;
		switch (category)
		{
		case 3:
			result = 100;
			break;
		case 4:
			result = 100;
			break;
		case 5:
			result = 100;
			break;
		case 6:
			result = 100;
			break;
		}
		return result;
	}

	/// <summary>
	/// Sums the held counts over every master item in the category; category 11 items are counted
	/// through the costume list.
	/// </summary>
	public int GetItemNumFromCategory(int category)
	{
		List<staticdata.item> itemFromCategory = this.GetItemFromCategory(category);
		if (itemFromCategory.Count == 0)
		{
			return 0;
		}
		int num = 0;
		int count = itemFromCategory.Count;
		for (int i = 0; i < count; i++)
		{
			num += this.GetItemNumFromID(itemFromCategory[i].ID);
		}
		return num;
	}

	public List<staticdata.item> GetItemFromType(int type)
	{
		staticdata.item[] sd_item = DATAPOOL.root.sd_item;
		List<staticdata.item> list = new List<staticdata.item>();
		for (int i = 0; i < sd_item.Length; i++)
		{
			if (sd_item[i].item_type == type)
			{
				list.Add(sd_item[i]);
			}
		}
		return list;
	}

	public List<staticdata.item> GetItemFromCategory(int category)
	{
		staticdata.item[] sd_item = DATAPOOL.root.sd_item;
		List<staticdata.item> list = new List<staticdata.item>();
		for (int i = 0; i < sd_item.Length; i++)
		{
			if (sd_item[i].category == category)
			{
				list.Add(sd_item[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Built once on the first call; SetPuzzleItem must be called again to pick up server changes.
	/// </summary>
	public List<vhs_DataTraining.PuzzleItem> GetPuzzleItem()
	{
		if (this._puzzle_item == null)
		{
			this.SetPuzzleItem();
		}
		return this._puzzle_item;
	}

	/// <summary>
	/// Each unit becomes a PuzzleItem labelled by its position as two digits: "00", "01" and so on.
	/// </summary>
	public void SetPuzzleItem()
	{
		List<staticdata.item> puzzleItemFromServer = this.GetPuzzleItemFromServer();
		if (this._puzzle_item != null)
		{
			this._puzzle_item.Clear();
		}
		this._puzzle_item = new List<vhs_DataTraining.PuzzleItem>();
		for (int i = 0; i < puzzleItemFromServer.Count; i++)
		{
			this._puzzle_item.Add(new vhs_DataTraining.PuzzleItem(puzzleItemFromServer[i], i.ToString("D2")));
		}
	}

	/// <summary>
	/// Expands the server puzzle list into one master entry per unit, so an entry with num 3 adds
	/// the same item three times. An id missing from sd_item adds null entries.
	/// </summary>
	public List<staticdata.item> GetPuzzleItemFromServer()
	{
		List<staticdata.item> list = new List<staticdata.item>();
		puzzle_t[] puzzle = DATAPOOL.root.userdata.puzzle;
		foreach (puzzle_t puzzle_t in puzzle)
		{
			staticdata.item itemDataFromId = this.GetItemDataFromId(puzzle_t.item_id);
			int num = 0;
			while (puzzle_t.num > num)
			{
				list.Add(itemDataFromId);
				num++;
			}
		}
		return list;
	}

	public staticdata.item GetItemDataFromId(int id)
	{
		staticdata.item[] sd_item = DATAPOOL.root.sd_item;
		foreach (staticdata.item item in sd_item)
		{
			if (item.ID == id)
			{
				return item;
			}
		}
		return null;
	}

	public string GetItemNameFromId(int id)
	{
		staticdata.item itemDataFromId = this.GetItemDataFromId(id);
		if (itemDataFromId == null)
		{
			return string.Empty;
		}
		return itemDataFromId.item_name;
	}

	/// <summary>
	/// Reads the job from the alphadebug block; fixed error strings mark a missing block or an
	/// unknown job.
	/// </summary>
	public string GetNowMusumeJobName()
	{
		if (DATAPOOL.root.alphadebug == null)
		{
			return "errorA";
		}
		staticdata.job jobFromID = this.GetJobFromID(DATAPOOL.root.alphadebug.job_is);
		if (jobFromID != null)
		{
			return jobFromID.jobname;
		}
		return "errorC";
	}

	/// <summary>
	/// Returns the total stat at index along the job-rate path, with no equip override.
	/// </summary>
	public int GetParam(int index)
	{
		int[] musumeParams = this.GetMusumeParams(this.GetMusumeUniqueID(), -1, -1, 1);
		return musumeParams[index];
	}

	/// <summary>
	/// Job growth bonus: each add entry names a stat by a 1-based param (0 means none) and gives a
	/// base amount scaled by the level's rise rate as a percent. param 3, num 10 and rate 50 add
	/// (int)(10 * 1.5) = 15 to element 2. Entries for the same stat accumulate.
	/// </summary>
	public int[] CalcJobRate(musume_t musume)
	{
		int[] array = new int[5];
		int job_id = musume.job_id;
		staticdata.job jobFromID = this.GetJobFromID(job_id);
		if (jobFromID == null)
		{
			return array;
		}
		int growthtable = jobFromID.growthtable;
		int level = musume.level;
		int jobRateFromLevel = this.GetJobRateFromLevel(level, growthtable);
		for (int i = 0; i < jobFromID.add.Length; i++)
		{
			if (jobFromID.add == null)
			{
				break;
			}
			if (jobFromID.add[i] != null)
			{
				if (jobFromID.add[i].param != 0)
				{
					int param = jobFromID.add[i].param;
					int index = param - 1;
					int num = jobFromID.add[i].num;
					array[index] += (int)((float)num * (1f + (float)jobRateFromLevel / 100f));
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Stat total for one musume: tutorial offsets (main musume during the tutorial only), then
	/// base params, then CalcJobRate, then equipment in slots 1 to 3. type, eid and elevel let a
	/// caller preview one slot: when slot i equals type, equip eid at level elevel replaces what is
	/// worn, and an eid of 0 previews an empty slot. Slots 0, 4 and 5 are not counted.
	/// </summary>
	public int[] GetMusumeParams(string mid, int type = -1, int eid = -1, int elevel = 1)
	{
		int[] array = new int[5];
		musume_t jobMusume;
		if (mid == this.GetMusumeUniqueID())
		{
			jobMusume = this.GetMusume();
			if (vhs_Controller.root.tutorialController.CheckTutorial())
			{
				array[0] = this._tutorialparam[0];
				array[1] = this._tutorialparam[1];
				array[2] = this._tutorialparam[2];
				array[3] = this._tutorialparam[3];
				array[4] = this._tutorialparam[4];
			}
		}
		else
		{
			jobMusume = this.GetJobMusume(mid);
		}
		if (jobMusume == null)
		{
			return array;
		}
		array[0] += jobMusume.param_1;
		array[1] += jobMusume.param_2;
		array[2] += jobMusume.param_3;
		array[3] += jobMusume.param_4;
		array[4] += jobMusume.param_5;
		int[] array2 = this.CalcJobRate(jobMusume);
		array[0] += array2[0];
		array[1] += array2[1];
		array[2] += array2[2];
		array[3] += array2[3];
		array[4] += array2[4];
		for (int i = 1; i <= 3; i++)
		{
			int itemid = 0;
			int num = 1;
			if (i != type)
			{
				costume_t equipForMusume = this.GetEquipForMusume(i, mid);
				if (equipForMusume != null)
				{
					itemid = equipForMusume.item_id;
					num = equipForMusume.level;
				}
			}
			else
			{
				itemid = eid;
				num = elevel;
			}
			if (itemid != 0)
			{
				int[] array3 = this.CalcEquipParams(itemid, num);
				if (array3 != null)
				{
					array[0] += array3[0];
					array[1] += array3[1];
					array[2] += array3[2];
					array[3] += array3[3];
					array[4] += array3[4];
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Matches the first half of GetMusumeParams: tutorial offsets plus base params, without the
	/// job or equipment bonus.
	/// </summary>
	public int[] GetMusumeBaseParams(string mid)
	{
		int[] array = new int[5];
		musume_t jobMusume;
		if (mid == this.GetMusumeUniqueID())
		{
			jobMusume = this.GetMusume();
			if (vhs_Controller.root.tutorialController.CheckTutorial())
			{
				array[0] = this._tutorialparam[0];
				array[1] = this._tutorialparam[1];
				array[2] = this._tutorialparam[2];
				array[3] = this._tutorialparam[3];
				array[4] = this._tutorialparam[4];
			}
		}
		else
		{
			jobMusume = this.GetJobMusume(mid);
		}
		if (jobMusume == null)
		{
			return array;
		}
		array[0] += jobMusume.param_1;
		array[1] += jobMusume.param_2;
		array[2] += jobMusume.param_3;
		array[3] += jobMusume.param_4;
		array[4] += jobMusume.param_5;
		return array;
	}

	public int GetMusumeWinCount()
	{
		return this._tutorialWinCount;
	}

	/// <summary>
	/// Adds to the first matching building only.
	/// </summary>
	public void UpdateBuilding(int id, int value = 1)
	{
		for (int i = 0; i < this._tutorialbuildingid.Length; i++)
		{
			if (this._tutorialbuildingid[i] == id)
			{
				this._tutorialbuildingexp[i] += value;
				break;
			}
		}
	}

	public void SetBuildingExp(int id, int value)
	{
		for (int i = 0; i < this._tutorialbuildingid.Length; i++)
		{
			if (this._tutorialbuildingid[i] == id)
			{
				this._tutorialbuildingexp[i] = value;
				break;
			}
		}
	}

	/// <summary>
	/// Tutorial phases 3, 11, 12 and 16 each expose one fixed job (901 to 904) regardless of the
	/// building. In other phases the list holds this building's jobs whose opening level is at or
	/// below level. The result is sorted by sort, highest first.
	/// </summary>
	public List<staticdata.parttimejob> GetArbeitByLevel(int buildingid, int level)
	{
		List<staticdata.parttimejob> list = new List<staticdata.parttimejob>();
		staticdata.parttimejob[] parttimejob_found = DATAPOOL.root.parttimejob_enum_result.parttimejob_found;
		int num = parttimejob_found.Length;
		for (int i = 0; i < num; i++)
		{
			if (parttimejob_found[i] != null)
			{
				Debug.Log("ARBEIT ID:" + parttimejob_found[i].ID);
				switch (vhs_Controller.root.tutorialController.GetPhase())
				{
				case 3:
					if (parttimejob_found[i].ID == 901)
					{
						list.Add(parttimejob_found[i]);
					}
					break;
				case 11:
					if (parttimejob_found[i].ID == 902)
					{
						list.Add(parttimejob_found[i]);
					}
					break;
				case 12:
					if (parttimejob_found[i].ID == 903)
					{
						list.Add(parttimejob_found[i]);
					}
					break;
				case 16:
					if (parttimejob_found[i].ID == 904)
					{
						list.Add(parttimejob_found[i]);
					}
					break;
				default:
					if (parttimejob_found[i].building_id == buildingid && parttimejob_found[i].openbuilding_lv <= level)
					{
						list.Add(parttimejob_found[i]);
					}
					break;
				}
			}
		}
		list.Sort((staticdata.parttimejob a, staticdata.parttimejob b) => b.sort - a.sort);
		return list;
	}

	/// <summary>
	/// A job's stress change is the num of its first change entry on param 1003, or 0 if there is
	/// none.
	/// </summary>
	public int GetArbeitStress(staticdata.parttimejob parttimejob)
	{
		int result = 0;
		if (parttimejob == null)
		{
			return result;
		}
		if (parttimejob.change == null)
		{
			return result;
		}
		for (int i = parttimejob.change.Length, j = 0; j < i; j++)
		{
			if (parttimejob.change[j] != null)
			{
				if (parttimejob.change[j].param == 1003)
				{
					result = parttimejob.change[j].num;
					break;
				}
			}
		}
		return result;
	}

	public staticdata.parttimejob[] GetArbeitData()
	{
		return DATAPOOL.root.sd_parttimejob;
	}

	/// <summary>
	/// Scales basemoney by the building's money bonus, read as a percent.
	/// </summary>
	public int GetLevelBonustMoney(int basemoney, int level)
	{
		int buildingMoneyBonusFromLevel = vhs_DataPool.root.GetBuildingMoneyBonusFromLevel(level, 0);
		return this.CalcRateValue(basemoney, buildingMoneyBonusFromLevel);
	}

	/// <summary>
	/// Only bonus type 1 raises pay, to 120 percent.
	/// </summary>
	public int GetArbeitBonusMoney(int basemoney, int bonus = 0)
	{
		if (bonus != 1)
		{
			return basemoney;
		}
		int rate = 120;
		return this.CalcRateValue(basemoney, rate);
	}

	/// <summary>
	/// rate is a percent and both branches truncate: base 250 at rate 120 gives 30000 / 100 = 300,
	/// and base 123 gives 14760 / 100 = 147.
	/// </summary>
	private int CalcRateValue(int base_value, int rate)
	{
		int num = rate * base_value;
		if (num % 100 == 0)
		{
			return num / 100;
		}
		return (int)((float)num / 100f);
	}

	/// <summary>
	/// Adds the building's drop bonus to the base rate, multiplies by 1.2 only for bonus type 2,
	/// and truncates: a base of 10 plus a bonus of 5 gives 15, and then 18 with the multiplier.
	/// </summary>
	public int GetBonusArbeitDropRate(int baserate, int level, int bonus = 0)
	{
		float num = 1.2f;
		int buildingDropBonusFromLevel = vhs_DataPool.root.GetBuildingDropBonusFromLevel(level, 0);
		float num2 = (float)(baserate + buildingDropBonusFromLevel);
		if (bonus == 2)
		{
			num2 *= num;
		}
		return (int)num2;
	}

	/// <summary>
	/// True only when some job of this building has openbuilding_lv exactly equal to level, not
	/// below it.
	/// </summary>
	public bool CheckOpenArbiet(int buildingid, int level)
	{
		if (DATAPOOL.root.parttimejob_enum_result == null)
		{
			return false;
		}
		if (DATAPOOL.root.parttimejob_enum_result.parttimejob_found == null)
		{
			return false;
		}
		int num = DATAPOOL.root.parttimejob_enum_result.parttimejob_found.Length;
		for (int i = 0; i < num; i++)
		{
			if (DATAPOOL.root.parttimejob_enum_result.parttimejob_found[i].building_id == buildingid && DATAPOOL.root.parttimejob_enum_result.parttimejob_found[i].openbuilding_lv == level)
			{
				return true;
			}
		}
		return false;
	}

	public parttimejob_exec_result_t GetArbeitResult()
	{
		return DATAPOOL.root.parttimejob_exec_result;
	}

	/// <summary>
	/// Searches the phase-filtered list, so during tutorial phases a lesson outside the allowed ids
	/// is not found.
	/// </summary>
	public staticdata.training GetLessonDataFromID(int id)
	{
		List<staticdata.training> lessonList = this.GetLessonList();
		if (lessonList == null || lessonList.Count == 0)
		{
			return null;
		}
		int count = lessonList.Count;
		for (int i = 0; i < count; i++)
		{
			if (lessonList[i] != null && lessonList[i].ID == id)
			{
				return lessonList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Tutorial phases restrict the list: phase 4 allows 901, phase 13 allows 902, and phase 17
	/// allows 902 and 903 and also sets vhs_DataArbeit.bonuslessonid to 903. Other phases take
	/// every lesson. The result is sorted by sort, highest first.
	/// </summary>
	public List<staticdata.training> GetLessonList()
	{
		List<staticdata.training> list = new List<staticdata.training>();
		staticdata.training[] sd_training = DATAPOOL.root.sd_training;
		for (int i = 0; i < sd_training.Length; i++)
		{
			if (sd_training[i] != null)
			{
				Debug.Log("vhs_DataPool.GetLessonList( " + sd_training[i].ID + " )");
				switch (vhs_Controller.root.tutorialController.GetPhase())
				{
				case 4:
					if (sd_training[i].ID == 901)
					{
						list.Add(sd_training[i]);
					}
					break;
				case 13:
					if (sd_training[i].ID == 902)
					{
						list.Add(sd_training[i]);
					}
					break;
				case 17:
					vhs_DataArbeit.root.bonuslessonid = 903;
					if (sd_training[i].ID == 902)
					{
						list.Add(sd_training[i]);
					}
					if (sd_training[i].ID == 903)
					{
						list.Add(sd_training[i]);
					}
					break;
				default:
					list.Add(sd_training[i]);
					break;
				}
			}
		}
		list.Sort((staticdata.training a, staticdata.training b) => b.sort - a.sort);
		return list;
	}

	public List<staticdata.training> GetLessonList(int difficulty)
	{
		List<staticdata.training> lessonList = this.GetLessonList();
		List<staticdata.training> list = new List<staticdata.training>();
		for (int i = 0; i < lessonList.Count; i++)
		{
			if (lessonList[i] != null)
			{
				if (lessonList[i].difficulty == difficulty)
				{
					list.Add(lessonList[i]);
				}
			}
		}
		list.Sort((staticdata.training a, staticdata.training b) => b.sort - a.sort);
		return list;
	}

	public bool CheckLessonExistByDifficulty(int difficulty)
	{
		List<staticdata.training> lessonList = this.GetLessonList();
		for (int i = 0; i < lessonList.Count; i++)
		{
			if (lessonList[i].difficulty == difficulty)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Lists the difficulties present, in the fixed display order 50, 30, 20, 10, 40. Each check
	/// rebuilds the lesson list.
	/// </summary>
	public List<int> GetLessonDifficultyList()
	{
		List<int> list = new List<int>();
		if (this.CheckLessonExistByDifficulty(50))
		{
			list.Add(50);
		}
		if (this.CheckLessonExistByDifficulty(30))
		{
			list.Add(30);
		}
		if (this.CheckLessonExistByDifficulty(20))
		{
			list.Add(20);
		}
		if (this.CheckLessonExistByDifficulty(10))
		{
			list.Add(10);
		}
		if (this.CheckLessonExistByDifficulty(40))
		{
			list.Add(40);
		}
		return list;
	}

	public staticdata.pointshop[] GetPointShop()
	{
		return DATAPOOL.root.shop_enum_result.pointshop_found;
	}

	public staticdata.pointshop GetSDPointShopID(int ID)
	{
		staticdata.pointshop[] pointShop = this.GetPointShop();
		for (int i = 0; i < pointShop.Length; i++)
		{
			if (pointShop[i].ID == ID)
			{
				return pointShop[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A limit_count of -1 means unlimited. With no count record for the ID the result is false;
	/// otherwise it is true once count has reached the limit. The ID must exist in the point shop.
	/// </summary>
	public bool CheckPointShopTradeCountOver(int ID)
	{
		staticdata.pointshop sDPointShopID = this.GetSDPointShopID(ID);
		if (sDPointShopID.limit_count == -1)
		{
			return false;
		}
		int num = -1;
		if (DATAPOOL.root.shop_enum_result.pointshop_count == null)
		{
			return false;
		}
		pointshop_count_t[] pointshop_count = DATAPOOL.root.shop_enum_result.pointshop_count;
		for (int i = 0; i < pointshop_count.Length; i++)
		{
			if (pointshop_count[i].ID == ID)
			{
				num = pointshop_count[i].count;
				break;
			}
		}
		return num != -1 && num >= sDPointShopID.limit_count;
	}

	/// <summary>
	/// True when the held count plus num would exceed max_possessions.
	/// </summary>
	public bool CheckLimitOverAddItemNum(int itemId, int num)
	{
		staticdata.item sDItemID = this.GetSDItemID(itemId);
		if (sDItemID == null)
		{
			return false;
		}
		int num2 = this.GetItemNumFromID(itemId) + num;
		return sDItemID.max_possessions < num2;
	}

	/// <summary>
	/// Trade points are the count of item 997.
	/// </summary>
	public bool CheckTradePoint(int ID)
	{
		staticdata.pointshop sDPointShopID = this.GetSDPointShopID(ID);
		if (sDPointShopID == null)
		{
			return false;
		}
		int trade_point = sDPointShopID.trade_point;
		int itemNumFromID = this.GetItemNumFromID(997);
		return trade_point <= itemNumFromID;
	}

	/// <summary>
	/// Returns the remaining trades; unlimited entries give 0 here, whereas GetShopBuyCount gives
	/// 9999 for unlimited.
	/// </summary>
	public int GetLimitTradeCount(int ID)
	{
		staticdata.pointshop sDPointShopID = this.GetSDPointShopID(ID);
		if (sDPointShopID == null)
		{
			return 0;
		}
		if (sDPointShopID.limit_count == -1)
		{
			return 0;
		}
		int num = 0;
		if (DATAPOOL.root.shop_enum_result.pointshop_count == null)
		{
			return 0;
		}
		pointshop_count_t[] pointshop_count = DATAPOOL.root.shop_enum_result.pointshop_count;
		for (int i = 0; i < pointshop_count.Length; i++)
		{
			if (pointshop_count[i].ID == ID)
			{
				num = pointshop_count[i].count;
				break;
			}
		}
		return sDPointShopID.limit_count - num;
	}

	public int GetMoneyFromItems(item_t[] items)
	{
		if (items == null)
		{
			return 0;
		}
		int num = items.Length;
		for (int i = 0; i < num; i++)
		{
			if (items[i] != null)
			{
				if (items[i].item_id == 999)
				{
					return items[i].num;
				}
			}
		}
		return 0;
	}

	public staticdata.item GetSDItemID(int id)
	{
		staticdata.item[] sd_item = DATAPOOL.root.sd_item;
		int num = sd_item.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_item[i].ID == id)
			{
				return sd_item[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Two passes: the first counts entries with non-empty unique ids, the second copies them in
	/// order into an array of exactly that size.
	/// </summary>
	public musume_t[] GetJobList()
	{
		musume_t[] job_musume = DATAPOOL.root.userdata.job_musume;
		int num = job_musume.Length;
		int num2 = 0;
		for (int i = 0; i < num; i++)
		{
			if (job_musume[i].musume_unique != string.Empty)
			{
				num2++;
			}
		}
		musume_t[] array = new musume_t[num2];
		num2 = 0;
		for (int j = 0; j < num; j++)
		{
			if (job_musume[j].musume_unique != string.Empty)
			{
				array[num2] = job_musume[j];
				num2++;
			}
		}
		return array;
	}

	public int GetJobExpFromLevel(int level, int growthtable)
	{
		staticdata.joblevel[] sd_joblevel = DATAPOOL.root.sd_joblevel;
		int num = sd_joblevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_joblevel[i].ID == level)
			{
				return sd_joblevel[i].exp[growthtable];
			}
		}
		return 0;
	}

	public int GetJobRateFromLevel(int level, int growthtable)
	{
		staticdata.joblevel[] sd_joblevel = DATAPOOL.root.sd_joblevel;
		int num = sd_joblevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_joblevel[i].ID == level)
			{
				return sd_joblevel[i].riserate[growthtable];
			}
		}
		return 0;
	}

	public int GetJobLevelFromExp(int exp, int growthtable)
	{
		int result = 1;
		staticdata.joblevel[] sd_joblevel = DATAPOOL.root.sd_joblevel;
		int num2 = sd_joblevel.Length;
		for (int i = 0; i < num2; i++)
		{
			if (exp < sd_joblevel[i].exp[growthtable])
			{
				break;
			}
			result = sd_joblevel[i].ID;
		}
		return result;
	}

	public List<staticdata.npcList> GetNpcUserList(int type)
	{
		staticdata.npcList[] sd_npcList = DATAPOOL.root.sd_npcList;
		List<staticdata.npcList> list = new List<staticdata.npcList>();
		int num = sd_npcList.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_npcList[i].npc_type == type)
			{
				list.Add(sd_npcList[i]);
			}
		}
		return list;
	}

	public staticdata.npcList GetNpcUserData(int id)
	{
		staticdata.npcList result = null;
		staticdata.npcList[] sd_npcList = DATAPOOL.root.sd_npcList;
		int num = sd_npcList.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_npcList[i].ID == id)
			{
				result = sd_npcList[i];
				break;
			}
		}
		return result;
	}

	public staticdata.npc GetNpcCharactarData(int id)
	{
		staticdata.npc result = null;
		staticdata.npc[] sd_npc = DATAPOOL.root.sd_npc;
		int num = sd_npc.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_npc[i].ID == id)
			{
				result = sd_npc[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Equip slots 1, 3 and 2 fill equipsid positions 0, 1 and 2, and that sets the order in which
	/// their parts are applied in GetAvatarParts.
	/// </summary>
	public string[] GetMusumeAvatarParts(int jobid, string musume_unique)
	{
		int[] array = new int[3];
		array[0] = 0;
		array[1] = 0;
		array[2] = 0;
		costume_t equipForMusume = this.GetEquipForMusume(1, musume_unique);
		if (equipForMusume != null)
		{
			array[0] = equipForMusume.item_id;
		}
		costume_t equipForMusume2 = this.GetEquipForMusume(3, musume_unique);
		if (equipForMusume2 != null)
		{
			array[1] = equipForMusume2.item_id;
		}
		costume_t equipForMusume3 = this.GetEquipForMusume(2, musume_unique);
		if (equipForMusume3 != null)
		{
			array[2] = equipForMusume3.item_id;
		}
		return this.GetAvatarParts(jobid, array);
	}

	/// <summary>
	/// The collection view shows only the job's own equip.
	/// </summary>
	public string[] GetMusumeAvatarPartsForCollection(int jobid)
	{
		staticdata.job jobFromID = this.GetJobFromID(jobid);
		int equipid = jobFromID.equipid;
		int[] equipsid = new int[]
		{
			equipid,
			0,
			0
		};
		return this.GetAvatarParts(jobid, equipsid);
	}

	/// <summary>
	/// Starts with 49 empty slots, applies every part of the job, then applies each nonzero equip.
	/// Later parts overwrite earlier ones, except in slots that hold "-".
	/// </summary>
	public string[] GetAvatarParts(int jobid, int[] equipsid)
	{
		string[] array = new string[49];
		int partsid = -1;
		int graid = -1;
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = string.Empty;
		}
		staticdata.job jobFromID = this.GetJobFromID(jobid);
		if (jobFromID != null && jobFromID.partstype != null)
		{
			int num = jobFromID.partstype.Length;
			for (int j = 0; j < num; j++)
			{
				partsid = jobFromID.partstype[j];
				graid = jobFromID.graID[j];
				array = this.UpdateAvatarParts(partsid, graid, array);
			}
		}
		for (int k = 0; k < equipsid.Length; k++)
		{
			if (equipsid[k] != 0)
			{
				staticdata.equip equipFromID = this.GetEquipFromID(equipsid[k]);
				if (equipFromID != null)
				{
					partsid = equipFromID.partstype[0];
					graid = equipFromID.graID[0];
					array = this.UpdateAvatarParts(partsid, graid, array);
				}
			}
		}
		return array;
	}

	/// <summary>
	/// For each graphic entry i of the part, a parts value of 1 writes graid into slot i and -1
	/// writes "-". This method does not rewrite a slot that already holds "-", so hiding set by an
	/// earlier part survives later parts. gra must not be longer than parts.
	/// </summary>
	public string[] UpdateAvatarParts(int partsid, int graid, string[] parts)
	{
		staticdata.parts avatarPartsFromID = this.GetAvatarPartsFromID(partsid);
		if (avatarPartsFromID == null || avatarPartsFromID.gra == null)
		{
			return parts;
		}
		for (int i = 0; i < avatarPartsFromID.gra.Length; i++)
		{
			if (parts[i] != "-")
			{
				switch (avatarPartsFromID.gra[i].parts)
				{
				case 1:
					parts[i] = graid.ToString();
					break;
				case -1:
					parts[i] = "-";
					break;
				}
			}
		}
		return parts;
	}

	public staticdata.parts GetAvatarPartsFromID(int id)
	{
		staticdata.parts[] sd_parts = DATAPOOL.root.sd_parts;
		for (int i = 0; i < sd_parts.Length; i++)
		{
			if (sd_parts[i].ID == id)
			{
				return sd_parts[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Builds NPC parts the same way as GetAvatarParts, without equipment; an unknown NPC gives all
	/// empty slots.
	/// </summary>
	public string[] GetNpcParts(int npcid)
	{
		string[] array = new string[49];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = string.Empty;
		}
		staticdata.npc npcCharactarData = this.GetNpcCharactarData(npcid);
		if (npcCharactarData == null)
		{
			return array;
		}
		if (npcCharactarData != null && npcCharactarData.partstype != null)
		{
			int num = npcCharactarData.partstype.Length;
			for (int j = 0; j < num; j++)
			{
				int partsid = npcCharactarData.partstype[j];
				int graid = npcCharactarData.graID[j];
				array = this.UpdateAvatarParts(partsid, graid, array);
			}
		}
		return array;
	}

	public vhs_DataFormation.FormationParam GetCurrentFormation()
	{
		return this.GetFormationFromIndex(0);
	}

	/// <summary>
	/// Builds a five-slot formation from tutorial table row index. Slot 0 is the main musume with
	/// job 9999, slots 1 to 4 come from the ids in the row, and the stat totals sum GetMusumeParams
	/// over the filled slots. Each id in the row must name an existing job musume.
	/// </summary>
	public vhs_DataFormation.FormationParam GetFormationFromIndex(int index)
	{
		string[] array = new string[5];
		musume_t[] array2 = new musume_t[5];
		staticdata.job[] array3 = new staticdata.job[5];
		int[] array4 = new int[5];
		for (int i = 0; i < 5; i++)
		{
			array[i] = string.Empty;
			array2[i] = null;
			array3[i] = null;
		}
		for (int j = 0; j < 5; j++)
		{
			array4[j] = 0;
		}
		array[0] = this.GetMusumeUniqueID();
		array2[0] = this.GetMusume();
		array3[0] = this.GetJobFromID(9999);
		for (int k = 1; k < 5; k++)
		{
			if (this._tutorialforms[index][k] != string.Empty)
			{
				array[k] = this._tutorialforms[index][k];
				array2[k] = this.GetJobMusume(array[k]);
				array3[k] = this.GetJobFromID(array2[k].job_id);
			}
		}
		for (int l = 0; l < 5; l++)
		{
			if (!(array[l] == string.Empty))
			{
				int[] musumeParams = this.GetMusumeParams(array[l], -1, -1, 1);
				for (int m = 0; m < 5; m++)
				{
					array4[m] += musumeParams[m];
				}
			}
		}
		return new vhs_DataFormation.FormationParam(array, array2, array3, array4);
	}

	/// <summary>
	/// During the tutorial this returns the local row itself, so edits to the result change
	/// tutorial state; otherwise it returns the server slot.
	/// </summary>
	public string[] GetFormationUID(int index)
	{
		if (vhs_Controller.root.tutorialController.CheckTutorial())
		{
			return this._tutorialforms[index];
		}
		return DATAPOOL.root.userdata.formation_slot[index].musume_unique;
	}

	public int GetCurrentFormationIndex()
	{
		if (vhs_Controller.root.tutorialController.CheckTutorial())
		{
			return this._tutorialformcurrent;
		}
		return DATAPOOL.root.userdata.formation_current;
	}

	public bool CheckDebugStart()
	{
		return DATAPOOL.root.result_code == null;
	}

	public adventuredata_t[] GetAdventure()
	{
		return DATAPOOL.root.raw_adventuredata;
	}

	public int money
	{
		get
		{
			return this._money;
		}
		set
		{
			this._money = value;
		}
	}

	public int ap
	{
		get
		{
			return this._ap;
		}
		set
		{
			this._ap = value;
		}
	}

	public int maxap
	{
		get
		{
			return this._maxap;
		}
		set
		{
			this._maxap = value;
		}
	}

	public int stress
	{
		get
		{
			return this._stress;
		}
		set
		{
			this._stress = value;
		}
	}

	public int maxstress
	{
		get
		{
			return this._maxstress;
		}
		set
		{
			this._maxstress = value;
		}
	}

	public string name
	{
		get
		{
			return this._name;
		}
		set
		{
			this._name = value;
		}
	}

	public int date
	{
		get
		{
			return this._date;
		}
		// Negative dates are stored as 0.
		set
		{
			this._date = ((value >= 0) ? value : 0);
		}
	}

	public void SetParam(int index, int value)
	{
		this._params[index] = value;
	}

	public string GetMyAvatarBaseID()
	{
		return string.Empty;
	}

	public void SetMyAvatarParts(string[] parts)
	{
		this.avatarparts = parts;
	}

	/// <summary>
	/// The integer Random.Range(0, 2) yields 0 or 1, so about half of the calls return "id".
	/// </summary>
	public string CheckAdventure()
	{
		int num = UnityEngine.Random.Range(0, 2);
		if (num == 0)
		{
			return "id";
		}
		return string.Empty;
	}

	public staticdata.growthTheme[] GetGrowthTheme()
	{
		return DATAPOOL.root.sd_growthTheme;
	}

	public int GetGrowthThemeState()
	{
		return 2;
	}

	/// <summary>
	/// Returns the rewards of one phase in table order; the next three methods filter their tables
	/// the same way.
	/// </summary>
	public List<staticdata.eventpointreward> getEventPointReward(int phase)
	{
		staticdata.eventpointreward[] sd_eventpointreward = DATAPOOL.root.sd_eventpointreward;
		List<staticdata.eventpointreward> list = new List<staticdata.eventpointreward>();
		for (int i = 0; i < sd_eventpointreward.Length; i++)
		{
			if (sd_eventpointreward[i].phase == phase)
			{
				list.Add(sd_eventpointreward[i]);
			}
		}
		return list;
	}

	public List<staticdata.grouprankingreward> getGroupRankingReward(int phase)
	{
		staticdata.grouprankingreward[] sd_grouprankingreward = DATAPOOL.root.sd_grouprankingreward;
		List<staticdata.grouprankingreward> list = new List<staticdata.grouprankingreward>();
		for (int i = 0; i < sd_grouprankingreward.Length; i++)
		{
			if (sd_grouprankingreward[i].phase == phase)
			{
				list.Add(sd_grouprankingreward[i]);
			}
		}
		return list;
	}

	public List<staticdata.eventcheckpointreward> getCheckPointReward(int phase)
	{
		staticdata.eventcheckpointreward[] sd_eventcheckpointreward = DATAPOOL.root.sd_eventcheckpointreward;
		List<staticdata.eventcheckpointreward> list = new List<staticdata.eventcheckpointreward>();
		for (int i = 0; i < sd_eventcheckpointreward.Length; i++)
		{
			if (sd_eventcheckpointreward[i].phase == phase)
			{
				list.Add(sd_eventcheckpointreward[i]);
			}
		}
		return list;
	}

	public List<staticdata.eventstampreward> getEventStampReward(int phase)
	{
		staticdata.eventstampreward[] sd_eventstampreward = DATAPOOL.root.sd_eventstampreward;
		List<staticdata.eventstampreward> list = new List<staticdata.eventstampreward>();
		for (int i = 0; i < sd_eventstampreward.Length; i++)
		{
			if (sd_eventstampreward[i].phase == phase)
			{
				list.Add(sd_eventstampreward[i]);
			}
		}
		return list;
	}

	public staticdata.schoollevel[] getSchoolLevelReward()
	{
		return DATAPOOL.root.sd_schoollevel;
	}

	/// <summary>
	/// Returns 0 when level is not in the table.
	/// </summary>
	public int GetSchoolExpFromLevel(int level)
	{
		staticdata.schoollevel[] sd_schoollevel = DATAPOOL.root.sd_schoollevel;
		int num = sd_schoollevel.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_schoollevel[i].ID == level)
			{
				return sd_schoollevel[i].school_exp;
			}
		}
		return 0;
	}

	public staticdata.item[] GetSDItem()
	{
		return DATAPOOL.root.sd_item;
	}

	/// <summary>
	/// Returns the table's first row, or null for an empty table; messageId is not compared against
	/// the rows.
	/// </summary>
	public staticdata.feedmessage GetSDFeedMessage(string messageId)
	{
		staticdata.feedmessage[] array = DATAPOOL.root.sd_feedmessage;
		if (array.Length > 0)
		{
			return array[0];
		}
		return null;
	}

	public string GetFeedMessage(string messageId)
	{
		staticdata.feedmessage sDFeedMessage = this.GetSDFeedMessage(messageId);
		if (sDFeedMessage == null)
		{
			return string.Empty;
		}
		return sDFeedMessage.message;
	}

	/// <summary>
	/// Built once from sd_item with zero counts, so later changes to the master table are not
	/// picked up.
	/// </summary>
	public item_t[] GetItem()
	{
		if (this._dummy_item == null)
		{
			staticdata.item[] sd_item = DATAPOOL.root.sd_item;
			this._dummy_item = new item_t[sd_item.Length];
			for (int i = 0; i < sd_item.Length; i++)
			{
				this._dummy_item[i] = new item_t();
				this._dummy_item[i].item_id = sd_item[i].ID;
				this._dummy_item[i].num = 0;
			}
		}
		return this._dummy_item;
	}

	/// <summary>
	/// On first use, builds the table and sets num for id. After that it adds num to the first
	/// matching entry. Unknown ids change nothing.
	/// </summary>
	public void AddItem(int id, int num)
	{
		if (this._dummy_item == null)
		{
			staticdata.item[] sd_item = DATAPOOL.root.sd_item;
			this._dummy_item = new item_t[sd_item.Length];
			for (int i = 0; i < sd_item.Length; i++)
			{
				this._dummy_item[i] = new item_t();
				this._dummy_item[i].item_id = sd_item[i].ID;
				if (id == this._dummy_item[i].item_id)
				{
					this._dummy_item[i].num = num;
				}
				else
				{
					this._dummy_item[i].num = 0;
				}
			}
		}
		else
		{
			foreach (item_t item_t in this._dummy_item)
			{
				if (item_t.item_id == id)
				{
					item_t.num += num;
					break;
				}
			}
		}
	}

	public List<staticdata.item> GetPuzzleItem(int type)
	{
		staticdata.item[] sd_item = DATAPOOL.root.sd_item;
		List<staticdata.item> list = new List<staticdata.item>();
		for (int i = 0; i < sd_item.Length; i++)
		{
			if (sd_item[i].item_type == type)
			{
				list.Add(sd_item[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Adds one to every entry with this id.
	/// </summary>
	public void DubugAddItem(int id)
	{
		if (this._dummy_item == null)
		{
			staticdata.item[] sd_item = DATAPOOL.root.sd_item;
			this._dummy_item = new item_t[sd_item.Length];
			for (int i = 0; i < sd_item.Length; i++)
			{
				this._dummy_item[i] = new item_t();
				this._dummy_item[i].item_id = sd_item[i].ID;
				this._dummy_item[i].num = 0;
			}
		}
		for (int j = 0; j < this._dummy_item.Length; j++)
		{
			if (this._dummy_item[j].item_id == id)
			{
				this._dummy_item[j].num++;
			}
		}
	}

	public staticdata.shop[] GetShop()
	{
		return DATAPOOL.root.shop_enum_result.shop_found;
	}

	public staticdata.shop GetShopItemDataFromID(int ID)
	{
		staticdata.shop[] shop_found = DATAPOOL.root.shop_enum_result.shop_found;
		for (int i = 0; i < shop_found.Length; i++)
		{
			if (shop_found[i].ID == ID)
			{
				return shop_found[i];
			}
		}
		return null;
	}

	public bool CheckShopBuyCountOver(int ID)
	{
		// A limit_count of -1 means unlimited. With no count record the result is false; otherwise
		// it is true once the bought count has reached the limit.
		staticdata.shop shopItemDataFromID = this.GetShopItemDataFromID(ID);
		if (shopItemDataFromID.limit_count == -1)
		{
			return false;
		}
		int num = -1;
		if (DATAPOOL.root.shop_enum_result.shop_count == null)
		{
			return false;
		}
		shop_count_t[] shop_count = DATAPOOL.root.shop_enum_result.shop_count;
		for (int i = 0; i < shop_count.Length; i++)
		{
			if (shop_count[i].ID == ID)
			{
				num = shop_count[i].count;
				break;
			}
		}
		return num != -1 && num >= shopItemDataFromID.limit_count;
	}

	/// <summary>
	/// Returns the remaining purchases as limit minus bought. Unlimited entries give 9999, and the
	/// full limit is returned when no counts are recorded.
	/// </summary>
	public int GetShopBuyCount(int ID)
	{
		int num = 0;
		int num2 = 0;
		staticdata.shop shopItemDataFromID = this.GetShopItemDataFromID(ID);
		num = shopItemDataFromID.limit_count;
		if (num == -1)
		{
			return 9999;
		}
		if (DATAPOOL.root.shop_enum_result.shop_count == null)
		{
			return num;
		}
		shop_count_t[] shop_count = DATAPOOL.root.shop_enum_result.shop_count;
		for (int i = 0; i < shop_count.Length; i++)
		{
			if (shop_count[i].ID == ID)
			{
				num2 = shop_count[i].count;
				break;
			}
		}
		return num - num2;
	}

	public staticdata.gemChangeRate GetSDGemChangeRateCategory(int category)
	{
		staticdata.gemChangeRate result = null;
		staticdata.gemChangeRate[] sd_gemChangeRate = DATAPOOL.root.sd_gemChangeRate;
		int num = sd_gemChangeRate.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_gemChangeRate[i].category == category)
			{
				result = sd_gemChangeRate[i];
				break;
			}
		}
		return result;
	}

	public staticdata.gem GetSDGemDetail(int category, int type, int type_detail)
	{
		staticdata.gem result = null;
		staticdata.gem[] sd_gem = DATAPOOL.root.sd_gem;
		int num = sd_gem.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_gem[i].category == category)
			{
				if (sd_gem[i].type == type)
				{
					if (sd_gem[i].type_detail == type_detail)
					{
						result = sd_gem[i];
						break;
					}
				}
			}
		}
		return result;
	}

	public staticdata.gem GetSDGemFromID(int id)
	{
		staticdata.gem result = null;
		staticdata.gem[] sd_gem = DATAPOOL.root.sd_gem;
		int num = sd_gem.Length;
		for (int i = 0; i < num; i++)
		{
			if (sd_gem[i].ID == id)
			{
				result = sd_gem[i];
				break;
			}
		}
		return result;
	}

	public staticdata.mysteryGemEvent[] GetMysteryGemEvent()
	{
		return DATAPOOL.root.sd_mysteryGemEvent;
	}

	/// <summary>
	/// Counts cleared missions: mission_type 1 reads daily_status and other types read
	/// total_status. Both are keyed by the mission ID as a string, and a value of 1 means cleared.
	/// -1 means the results are not loaded.
	/// </summary>
	public int GetMissionClearCount()
	{
		if (DATAPOOL.root.achievement_enum_result == null || DATAPOOL.root.achievement_enum_result.mission_found == null)
		{
			return -1;
		}
		int result = 0;
		staticdata.mission[] mission_found = DATAPOOL.root.achievement_enum_result.mission_found;
		int num = mission_found.Length;
		for (int i = 0; i < num; i++)
		{
			string key = mission_found[i].ID.ToString();
			if (mission_found[i].mission_type == 1)
			{
				if (DATAPOOL.root.achievement_enum_result.achievement.daily_status[key] == 1)
				{
					result++;
					Debug.Log("clear_mission_ID :" + key);
				}
			}
			else if (DATAPOOL.root.achievement_enum_result.achievement.total_status[key] == 1)
			{
				result++;
				Debug.Log("clear_mission_ID :" + key);
			}
		}
		return result;
	}
}
