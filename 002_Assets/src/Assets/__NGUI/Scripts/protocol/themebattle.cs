/*
 * Theme battle routes in three families under themebattle/: turn, event and quest.
 * Tutorial-prefixed copies exist for the event enum, matching and battle calls. Each method
 * forwards its route, the callback and a payload to the inherited invoke; calls with nothing to
 * send pass a null string. The turn class forwards to matching_turn and snsok instead of building
 * its own requests.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class themebattle : request_0
	{		
		public static void matching_turn(int theme_id, MonoBehaviour callback)
		{
            // The payload is the single theme id; for example, 3 sends {3}.
            invoke("themebattle/turn/matching", callback, (object)new int[]{theme_id});
		}

        public static void snsok(int theme_id, int sns_flg, MonoBehaviour callback)
        {
			invoke("themebattle/turn/snsok", callback, (object)new int[]{theme_id, sns_flg});
        }

		public static void matching_event(int theme_id, MonoBehaviour callback)
		{
			invoke("themebattle/event/matching", callback, (object)new int[]{theme_id});
		}

        public static void battle_turn(int theme_id, MonoBehaviour callback)
        {
            invoke("themebattle/turn/battle", callback, (object)new int[]{theme_id});
        }
        
        public static void battle_turn_tutorialstep(int theme_id, int tutorialstep, MonoBehaviour callback)
        {
        	// Same route as battle_turn, with the tutorial step appended as a second element.
        	invoke("themebattle/turn/battle", callback, (object)new int[]{theme_id, tutorialstep});
        }

        public static void battle_event(int theme_id, string rival_uid, MonoBehaviour callback)
        {
            // An int id and a string rival uid are mixed here, so an object array is needed.
            invoke("themebattle/event/battle", callback, (object)new object[]{theme_id, rival_uid});
        }
        
        public static void enum_turn(MonoBehaviour callback)
        {
            invoke("themebattle/turn/enum", callback, (string)null);
        }

        public static void enum_event(MonoBehaviour callback)
		{
			invoke("themebattle/event/enum", callback, (string)null);
		}

		public static void ranking(int theme_id, MonoBehaviour callback)
		{
			invoke("themebattle/event/ranking", callback, (object)new int[]{theme_id});
        }

		public static void join(int theme_id, MonoBehaviour callback)
		{
			invoke("themebattle/event/join", callback, (object)new int[]{theme_id});
		}

		public static void get_ranking_reward(int theme_id, MonoBehaviour callback)
		{
			invoke("themebattle/event/get_ranking_reward", callback, (object)new int[]{theme_id});
		}

		public static void info(MonoBehaviour callback)
		{
			invoke("themebattle/event/info", callback, (string)null);
		}

		/// <summary>
		/// The tutorial event methods take no theme id; the enum and matching ones send a null
		/// string.
		/// </summary>
		public static void tutorial_enum_event(MonoBehaviour callback)
		{
			invoke("tutorial/themebattle/event/enum", callback, (string)null);
		}

		public static void tutorial_matching_event(MonoBehaviour callback)
		{
			invoke("tutorial/themebattle/event/matching", callback, (string)null);
		}

		public static void tutorial_battle_event(string rival_uid, MonoBehaviour callback)
		{
			// Only the rival uid is sent, as a one-element string array.
			invoke("tutorial/themebattle/event/battle", callback, (object)new string[]{rival_uid});
		}

		public static void enum_quest(MonoBehaviour callback)
		{
			// The quest calls take no theme id and send nothing but a null string.
			invoke("themebattle/quest/enum", callback, (string)null);
		}
		public static void matching_quest(MonoBehaviour callback)
		{
			invoke("themebattle/quest/matching", callback, (string)null);
		}
		public static void battle_quest(MonoBehaviour callback)
		{
			invoke("themebattle/quest/battle", callback, (string)null);
		}
    }


}
