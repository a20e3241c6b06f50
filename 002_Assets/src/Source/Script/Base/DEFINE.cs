/// <summary>
/// 共通定義（パラメータ・アビリティ種別）
/// </summary>
public class DEFINE
{
	// 共通パラメータ（musume_t param_1～param_5 の並び）
	public enum COMMON_PARAM
	{
		PHYSICAL = 0,		// 体力
		FIGHTING,			// 闘力
		INTELLIGENCE,		// 知力
		CHARMING,			// 魅力
		ELEGANT,			// 上品力
	}
	/// <summary>
	/// ELEGANT is 4, so this is 5, the number of COMMON_PARAM entries; it stays correct only while
	/// ELEGANT is the last entry.
	/// </summary>
	public const int COMMON_PARAM_MAX = (int)COMMON_PARAM.ELEGANT + 1;

	// アビリティ種別（battleability.ability_type）
	public enum ABILITY_TYPE
	{
		/// <summary>
		/// Only NONE is declared here; the other ability type values appear in ABILITY_TYPE_SORT,
		/// which uses the same constants.
		/// </summary>
		NONE = CONSTPARAM.DEF_ability.type_none,
	}
	public const int ABILITY_TYPE_MAX = 10;

	// アビリティのソート値：選んだ種別は NONE（先頭）、アビリティなしは OTHER（末尾）
	public enum ABILITY_TYPE_SORT
	{
		NONE = 0,
		BUFF = CONSTPARAM.DEF_ability.type_buff,
		DEBUFF = CONSTPARAM.DEF_ability.type_debuff,
		COUNTER_BUFF = CONSTPARAM.DEF_ability.type_counter_buff,
		COUNTER_DEBUFF = CONSTPARAM.DEF_ability.type_counter_debuff,
		XCOUNTER_BUFF = CONSTPARAM.DEF_ability.type_closscounter_buff,
		XCOUNTER_DEBUFF = CONSTPARAM.DEF_ability.type_closscounter_debuff,
		POINT_UP = CONSTPARAM.DEF_ability.type_winpoint_bonus,
		MONEY_UP = CONSTPARAM.DEF_ability.type_money_bonus,
		OTHER = 99,
	}

	// 特別扱いを調べるお祭り（0 = 開催中のお祭り）
	public const int SPECIAL_FESTIVAL_EVENT = 0;
}
