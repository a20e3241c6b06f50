using LitJson;

/// <summary>
/// xpromo_rewardテーブルのためのデータコンテナクラスです
/// データも保持できますが、どちらかというとこっちはスタティックデータの取得時に使用することを想定しています
/// </summary>
namespace staticdata
{
	///<summary>
	///xprpmo報酬内容
	///</summary>
	public class xpromo_reward:IDataPool{
		///<summary>
		///广告有效ID
		///</summary>
		public int ad_id;
		///<summary>
		///有効期间开始
		///</summary>
		public long begin;
		///<summary>
		///有效期间结束
		///</summary>
		public long end;
		///<summary>
		///xpromo报酬ID
		///</summary>
		public int ID;
		///<summary>
		///报酬名
		///</summary>
		public string name;
		///<summary>
		///条件1的报酬内容
		///</summary>
		public xpromo_reward_tier1[] tier1;
		///<summary>
		///条件2的报酬内容
		///</summary>
		public xpromo_reward_tier2[] tier2;
		///<summary>
		///条件3的报酬内容
		///</summary>
		public xpromo_reward_tier3[] tier3;
	}
}
