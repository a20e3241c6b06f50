/*
 * Gacha routes: enumerate clears DATAPOOL.root.gacha_enum_result before sending a fixed {0}
 * payload, and exec sends the gacha id, with the tutorial variant appending the step.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class gacha : request_0 {

		public static void enumerate(MonoBehaviour callback)
		{
			DATAPOOL.root.gacha_enum_result = null;

			invoke("gacha/enum", callback, (object)new int[]{0});
		}
		
		public static void exec(int gacha_id, MonoBehaviour callback)
		{
			invoke("gacha/exec", callback, (object)new int[]{gacha_id});
		}

		public static void exec_tutorialstep(int gacha_id, int tutorialstep, MonoBehaviour callback)
		{
			invoke("gacha/exec", callback, (object)new int[]{gacha_id, tutorialstep});
		}
	}

}
