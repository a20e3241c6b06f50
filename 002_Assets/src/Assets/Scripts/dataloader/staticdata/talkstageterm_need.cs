using LitJson;

/// <summary>
/// talkstageterm_needテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///解放必須アイテム
	///</summary>
	public class talkstageterm_need:IDataPool{
		///<summary>
		///解放アイテムID
		///</summary>
		public int[] itemid;
		///<summary>
		///解放必要アイテム数
		///</summary>
		public int[] itemnum;
	}
}
