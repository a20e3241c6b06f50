/*
 * Two sns routes that take no arguments, each sending the callback and a null string payload.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class sns : request_0 {

		public static void ap(MonoBehaviour callback)
		{
			invoke("sns/ap", callback, (string)null);
		}

		public static void job(MonoBehaviour callback)
		{
			invoke("sns/job", callback, (string)null);
		}

	}

}
