/*
 * Start and verify purchase calls; unlike the other wrappers they pass no callback, only the route
 * and a one-element array.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class purchase : request_0 {
		public static void start(int item_id)
		{
			invoke("purchase/mobage/start", (object)new int[]{item_id});
		}

		public static void verify(string transaction_id)
		{
			invoke("purchase/mobage/verify", (object)new string[]{transaction_id});
		}
	}

}
