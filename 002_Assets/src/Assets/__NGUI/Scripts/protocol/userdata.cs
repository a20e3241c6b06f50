/*
 * Requests user tables by name through the login/userdata route.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class userdata : request_0 {

		public static void enumerate(string[] table_names, MonoBehaviour callback)
		{
			invoke("login/userdata", callback, (object)table_names);
		}
	}
}
