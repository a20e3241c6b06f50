using LitJson;

/// <summary>
/// vhshelpテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///VHSのヘルプ
	///</summary>
	public class vhshelp:IDataPool{
		///<summary>
		///本文ID
		///</summary>
		public string body;
		///<summary>
		///ヘルプID
		///</summary>
		public int ID;
		///<summary>
		///見出しID
		///</summary>
		public string label;
		///<summary>
		///タイトルID
		///</summary>
		public string title;
	}
}
