using LitJson;

/// <summary>
/// xpromo_reward_tier3テーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///xpromo報酬内容条件3
	///</summary>
	public class xpromo_reward_tier3:IDataPool{
		///<summary>
		///報酬物品ID
		///</summary>
		public int id;
		///<summary>
		///報酬物品數量
		///</summary>
		public int num;
	}
}
