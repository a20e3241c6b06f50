/*
 * Talk event routes keyed by talk id: fetch a script on either getscript route, pick a label,
 * commit, or bulk-load several ids.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class talkevent : request_0 {

		public static void getscript(int talk_id, MonoBehaviour callback)
		{
			invoke("talkevent/getscript", callback, (object)new int[]{talk_id});
		}

		public static void getscript_without_musume(int talk_id, MonoBehaviour callback)
		{
			invoke("talkevent/getscript_without_musume", callback, (object)new int[]{talk_id});
		}

		public static void selectlabel(int talk_id, int label, MonoBehaviour callback)
        {
            invoke("talkevent/selectlabel", callback, (object)new int[]{talk_id, label});
        }

        public static void commit(int talk_id, MonoBehaviour callback)
        {
            invoke("talkevent/commit", callback, (object)new int[]{talk_id});
        }

		public static void bulkload(int[] talk_ids, MonoBehaviour callback)
		{
			// Cleared first so DATAPOOL.root.talkdata_bulk holds null, not an earlier batch, until
			// it is assigned again.
			DATAPOOL.root.talkdata_bulk = null;
			// The id array itself is the payload; it is not wrapped in another array.
			invoke("talkevent/bulkload", callback, (object)talk_ids);
		}

    }

}
