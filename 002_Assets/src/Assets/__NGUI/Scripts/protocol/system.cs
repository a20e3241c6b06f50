/*
 * User settings calls, sent on routes under the user/ prefix.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class system : request_0 {

		/// <summary>
		/// The seven values travel only by position, bgm first and push_return last, so reordering
		/// the parameters changes their meaning.
		/// </summary>
		public static void setoptions(int bgm, int se, int voice, int push_ap, int push_cheer, int push_info, int push_return, MonoBehaviour callback)
		{
			invoke("user/setoptions", callback, (object)new int[]{bgm, se, voice, push_ap, push_cheer, push_info, push_return});
		}

		public static void infoview(MonoBehaviour callback)
		{
			invoke("user/infoview", callback, (string)null);
		}
	}

}
