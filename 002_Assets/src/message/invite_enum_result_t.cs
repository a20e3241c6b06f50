/// <summary>
/// 招待情報(invite/enum)の結果
/// </summary>
public class invite_enum_result_t : IDataPool
{
	public int							invite_num;
	/// <summary>
	/// input_code and submit_message are ints; both found arrays hold staticdata rows.
	/// </summary>
	public int							input_code;
	public int							submit_message;
	public staticdata.invitebonusdata[]	invitebonusdata_found;
	public staticdata.inviteserial[]	inviteserial_found;
}
