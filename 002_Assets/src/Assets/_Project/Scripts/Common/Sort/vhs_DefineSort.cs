/*
 * Holds sort settings for four contexts (job, equip, merge equip, skill) in the shared instance
 * root. SetSortType picks a context. GetSortParam returns that context's row of offered sort
 * indexes. Get/SetSortValue read and write the chosen index for the current context. Each change
 * of context or value pushes the chosen index's button label to the main status via
 * UpdateSortButton.
 */
using UnityEngine;

public class vhs_DefineSort
{
	/// <summary>
	/// These values index SORT_PARAM, SORT_DEFAULT_PARAM and _selected.
	/// </summary>
	public const int SORT4JOB		= 0;
	public const int SORT4EQUIP		= 1;
	public const int SORT4MERGEEQUIP= 2;
	public const int SORT4SKILL		= 3;
	public const int SORTNUM		= 4;

	public const string SORT_ACQUISITION 	= "acquisition";//入手順
	public const string SORT_GRADE 			= "grade";		//グレード順
	public const string SORT_PHYSICAL		= "physical";	//運動能力順
	public const string SORT_FIGHTING 		= "fighting";	//戦闘力順
	public const string SORT_INTELLIGENCE	= "intelligence";//知力順
	public const string SORT_CHARMING 		= "charming";	//魅了順
	public const string SORT_ELEGANT		= "elegant";	//気品順
	public const string SORT_LEVEL 			= "level";		//レベル順
	public const string SORT_SKILL			= "skill";		//スキル順
	public const string SORT_ABI_BUFF		= "abirity_buff";		//攻撃上昇
	public const string SORT_ABI_DEBUFF 	= "abirity_debuff";		//攻撃下降
	public const string SORT_ABI_C_BUFF 	= "abirity_counter_buff";		//カウンター上昇
	public const string SORT_ABI_C_DEBUFF 	= "abirity_counter_debuff";		//カウンター下降
	public const string SORT_ABI_X_BUFF		= "abirity_xcounter_buff";		//Ｘカウンター上昇
	public const string SORT_ABI_X_DEBUFF	= "abirity_xcounter_debuff";	//Ｘカウンター下降
	public const string SORT_ABI_P_UP		= "abirity_point_up";	//Ｐアップ
	public const string SORT_ABI_M_UP		= "abirity_money_up";	//マネー	アップ

	/// <summary>
	/// Chosen sort index per context; each value indexes SORT_LABEL and BUTTON_LABEL.
	/// </summary>
	public int[] _selected;
	/// <summary>
	/// Current context, used as the row index by the getters and setters.
	/// </summary>
	public int _currentsort;

	public static readonly vhs_DefineSort root = new vhs_DefineSort();

	public string LABEL_CLOTH 		= "服";
	public string LABEL_WEAPON 		= "武器";
	public string LABEL_ACCESSORY 	= "アクセ";
	public string SORT_NULL 		= "button_sort_off";

	/// <summary>
	/// One row per context, listing sort indexes in button-slot order; -1 leaves that slot empty.
	/// For example, the skill row {1,8} offers only grade and skill.
	/// </summary>
	private int[][] SORT_PARAM = new int[][]
	{
		new int[]{0,1,-1,2,3,4,5,6, -1, 9, 10, 11, 12, 13, 14, 15, 16},
		new int[]{0,1,7,2,3,4,5,6, -1, 9, 10, 11, 12, 13, 14, 15, 16},
		new int[]{0,1,7,2,3,4,5,6, -1, 9, 10, 11, 12, 13, 14, 15, 16},
		new int[]{1,8}
	};
	/// <summary>
	/// Starting choice per context: 0 for job and equip, 7 (level) for merge equip, and 1 (grade)
	/// for skill.
	/// </summary>
	private int[] SORT_DEFAULT_PARAM = new int[]
	{
		0,0,7,1
	};
	/// <summary>
	/// Same order as BUTTON_LABEL, so one index gives both the sort key and its button text.
	/// </summary>
	public string[] SORT_LABEL = new string[]
	{
		SORT_ACQUISITION,
		SORT_GRADE,
		SORT_PHYSICAL,
		SORT_FIGHTING,
		SORT_INTELLIGENCE,
		SORT_CHARMING,
		SORT_ELEGANT,
		SORT_LEVEL,
		SORT_SKILL,
		SORT_ABI_BUFF,
		SORT_ABI_DEBUFF,
		SORT_ABI_C_BUFF,
		SORT_ABI_C_DEBUFF,
		SORT_ABI_X_BUFF,
		SORT_ABI_X_DEBUFF,
		SORT_ABI_P_UP,
		SORT_ABI_M_UP
	};

	public string[] BUTTON_LABEL = new string[]
	{
		"手に入れた順",
		"グレード高い順",
		"運動高い順",
		"戦闘高い順",
		"知力高い順",
		"魅惑高い順",
		"気品高い順",
		"レベル順",
		"スキル順",
		"自分強化",
		"相手弱化",
		"強化カウンター",
		"弱化カウンター",
		"Ｘ強化カウンター",
		"Ｘ弱化カウンター",
		"勝利Pアップ",
		"マネーアップ",
	};

	public vhs_DefineSort()
	{
		_currentsort = SORT4JOB;
		_selected = new int[SORTNUM];
		for( var i=0; i<SORTNUM; i++ ) _selected[i] = SORT_DEFAULT_PARAM[i];
	}

	/// <summary>
	/// Sets the context that later Get/SetSortValue and GetSortParam calls use.
	/// </summary>
	public void SetSortType( int type )
	{
		_currentsort = type;
		UpdateSortButton();
	}

	public int[] GetSortParam()
	{
		return SORT_PARAM[_currentsort];
	}

	public void SetSortValue( int value )
	{
		_selected[_currentsort] = value;
		UpdateSortButton();
	}

	public int GetSortValue()
	{
		return _selected[_currentsort];
	}

	/// <summary>
	/// Takes an explicit context, so any context's sort key can be read without changing
	/// _currentsort.
	/// </summary>
	public string GetSelected( int type )
	{
		return SORT_LABEL[_selected[type]];
	}

	private void UpdateSortButton()
	{
		var text = BUTTON_LABEL[_selected[_currentsort]];
        // Depends on vhs_Controller.root.mainStatus already existing whenever the context or the
        // value changes.
        vhs_Controller.root.mainStatus.SetSortButton(text);
	}
}
