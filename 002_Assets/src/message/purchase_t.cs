/// <summary>
/// 課金開始(purchase/mobage/start)の結果
/// </summary>
public class purchase_t : IDataPool
{
	public string	mobage_transaction_str;
}
