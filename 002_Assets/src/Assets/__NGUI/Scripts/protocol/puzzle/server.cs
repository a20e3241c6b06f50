/*
 * Calls the server/stamp route with only the callback and no payload.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class server : request_0 {

        public static void stamp(MonoBehaviour callback)
        {
            invoke("server/stamp", callback);
        }
	}
}
