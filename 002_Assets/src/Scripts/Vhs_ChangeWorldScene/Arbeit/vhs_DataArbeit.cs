/// <summary>
/// Holds one shared record of a part-time job: the chosen facility and job, its costs, rewards and
/// results, plus a list of bonus facilities. InitializeBonusBuilding empties that list,
/// AddBonusBilding appends to it and GetBonusBuilding looks entries up by facility ID. BuildingData
/// derives a level and experience bounds from raw experience.
/// </summary>
public class vhs_DataArbeit
{
	/// <summary>
	/// Fields on this shared instance keep their values between uses, so bonus entries added
	/// earlier stay until InitializeBonusBuilding replaces the list.
	/// </summary>
	public static readonly vhs_DataArbeit root = new vhs_DataArbeit();

	//アルバイトをする施設DB ID
	public int buildingid = 0;
	
	public int bonuslessonid = 0;
	public System.Collections.Generic.List<BonusBuildingData> bonusbuildings = new System.Collections.Generic.List<BonusBuildingData>();

	//アルバイトをする指令書ID
	public staticdata.parttimejob data = null;
	
	//施設レベル
	public BuildingData buildingdata = null;
	
	//アルバイト名
	public string name = null;
	
	//消費AP
	public int ap = 0;
	
	//消費ストレス値
	public int stress = 0;
	
	//報酬Dollar
	public int money = 0;
	
	//報酬Dollar（イベントポイント）
	public int eventmoney = 0;
	
	//報酬Dream Coin(gachapoint)
	public int gachapoint = 0;
	
	//イベントＩＤ(cc + ＩＤ番号)
	public string eventid = null;
	
	//成功(AとBと大成功)の判定
	public int success = 0;
	
	//施設レベル
	public int level = 0;

	//アルバイトで変化した各パラメータ
	public System.Collections.Generic.List<AlignmentData> alignments = null;

	//ドロップアイテム
	public System.Collections.Generic.List<parttimejob_result_item_t> items = null;
	
	public staticdata.battleability abilitydata = null;


	public vhs_DataArbeit()
	{
		data = null;
		
		InitializeBonusBuilding();
	}
	
	/// <summary>
	/// ボーナス施設データの初期化
	/// </summary>
	public void InitializeBonusBuilding()
	{
		bonusbuildings = new System.Collections.Generic.List<BonusBuildingData>();
	}
	
	/// <summary>
	/// ボーナス施設データの追加
	/// </summary>
	/// <param name="buildingid"></param>
	/// <param name="bonustype"></param>
	public void AddBonusBilding( int buildingid, int bonustype )
	{
		BonusBuildingData bonusdata = new BonusBuildingData( buildingid, bonustype );
		bonusbuildings.Add( bonusdata );
	}
	
	/// <summary>
	/// ボーナス施設データの取得
	/// </summary>
	/// <param name="bildingid"></param>
	/// <returns></returns>
	public BonusBuildingData GetBonusBuilding( int bildingid )
	{
		// Linear search that returns the first entry with a matching ID, so a later duplicate is
		// never returned; returns null when nothing matches.
		for( int i=0; i<bonusbuildings.Count; i++ )
		{
			if( bonusbuildings[ i ]._id == bildingid ) return bonusbuildings[ i ];
		}

		return null;
	}
}

public class BuildingData
{
	public staticdata.building _data = null;
	
	public int _exp = 0;
	public int _level = 0;
	public int _expS = 0;
	public int _expT = 0;
	
	public BuildingData( staticdata.building data, int exp )
	{
		_data = data;
		_exp = exp;
		
		_level = vhs_DataPool.root.GetBuildingLevelFromExp( _exp, 0 );
		// Clamps the level to the facility's maximum: a lookup result of 7 with maxlv 5 gives
		// level 5.
		if( data.maxlv < _level ) _level = data.maxlv;

		_expS = vhs_DataPool.root.GetBuildingExpFromLevel( _level, 0 );
		// _expS is the experience at which the current level starts and _expT the experience for
		// the next level; at the maximum level both are equal.
		if( _level < _data.maxlv ) _expT = vhs_DataPool.root.GetBuildingExpFromLevel( _level + 1, 0 );
		else _expT = _expS;
	}
}

public class BonusBuildingData
{
	public int _id = 0;
	public int _type = 0;
	
	public BonusBuildingData( int id, int type )
	{
		_id = id;
		_type = type;
	}
}
