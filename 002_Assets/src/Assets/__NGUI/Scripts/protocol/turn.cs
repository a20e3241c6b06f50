/*
 * Turn actions: playground sends its id, while the two themebattle methods add no logic and
 * forward straight to themebattle.matching_turn and themebattle.snsok with the same arguments.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class turn : request_0
	{
		private static void parttimejob(int building_id, int job_id, MonoBehaviour callback)
		{
			invoke("turn/parttimejob", callback, (object)new int[]{building_id, job_id});
		}

        public static void playground(int playground_id, MonoBehaviour callback)
        {
            invoke("turn/playground", callback, (object)new int[]{playground_id});
        }

        public static void themebattle_info(int themebattle_id, MonoBehaviour callback)
        {
            themebattle.matching_turn(themebattle_id, callback);
        }

        public static void themebattle_set_snk(int themebattle_id, int sns_ok, MonoBehaviour callback)
        {
            // sns_ok becomes the sns_flg element, so {id, sns_ok} is sent on the snsok route.
            themebattle.snsok(themebattle_id, sns_ok, callback);
        }
    }

}
