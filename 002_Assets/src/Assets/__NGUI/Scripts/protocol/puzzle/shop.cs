/*
 * Shop routes; enumerate clears DATAPOOL.root.shop_enum_result and then sends {0}.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class shop : request_0 {

		public static void enumerate(MonoBehaviour callback)
		{
			DATAPOOL.root.shop_enum_result = null;

			invoke("shop/enum", callback, (object)new int[]{0});
		}

		public static void trade(int shop_id, MonoBehaviour callback)
		{
			invoke("shop/trade", callback, (object)new int[]{shop_id});
		}

		/// <summary>
		/// Protected, so only shop and its subclasses can call it; it sends sale id then pay type,
		/// in that order.
		/// </summary>
		protected static void shopping(int sale_id, int pay_type, MonoBehaviour callback)
		{
			invoke("shop/shopping", callback, (object)new int[]{sale_id, pay_type});
		}
	}
}
