using LitJson;

/// <summary>
/// xpromo_reward_tier2テーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///xpromo報酬内容条件2
	///</summary>
	public class xpromo_reward_tier2:IDataPool{
		///<summary>
		///報酬物品のID
		///</summary>
		public int id;
		///<summary>
		///報酬物品の数量
		///</summary>
		public int num;
	}
}
