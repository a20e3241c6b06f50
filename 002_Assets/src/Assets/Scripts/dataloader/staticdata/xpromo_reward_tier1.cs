using LitJson;

/// <summary>
/// xpromo_reward_tier1テーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///xpromo报酬内容条件1
	///</summary>
	public class xpromo_reward_tier1:IDataPool{
		///<summary>
		///报酬物品的ID
		///</summary>
		public int id;
		///<summary>
		///报酬物品的数量
		///</summary>
		public int num;
	}
}
