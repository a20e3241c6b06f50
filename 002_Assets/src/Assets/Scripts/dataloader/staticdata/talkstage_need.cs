using LitJson;

/// <summary>
/// talkstage_needテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///解放必須アイテム情報
	///</summary>
	public class talkstage_need:IDataPool{
		///<summary>
		///解放アイテムID
		///</summary>
		public int itemid;
		///<summary>
		///解放必要アイテム数
		///</summary>
		public int itemnum;
		///<summary>
		///解放必要パラメータ(旧型なのでデータベースは未対応)
		///</summary>
		public int[] param;
	}
}
