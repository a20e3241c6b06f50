/// <summary>
/// アルバイト実行(parttimejob/exec)の結果
/// </summary>
public class parttimejob_exec_result_t : IDataPool
{
	public staticdata.parttimejob		parttimejob_found;
	/// <summary>
	/// Items earned, each with an item id and a count; vhs_ItemSet.ITEMS names some of those ids.
	/// </summary>
	public parttimejob_result_item_t[]	item;
	public parttimejob_ability_t[]		parttimejob_ability;
	public int							is_burst;
	public int							burst_count;
	public int							rank;
	public int							splesson_id;
}
