/// <summary>
/// jsonrpc_client がサーバ応答をマッピングできるデータクラスの目印
/// </summary>
public interface IDataPool
{
}
