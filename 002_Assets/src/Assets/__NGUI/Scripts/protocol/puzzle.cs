/*
 * Lesson puzzle routes: each method packs its arguments into an array and passes it, with a route
 * string and the caller's MonoBehaviour, to the inherited invoke.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class puzzle : request_0 {

		public static void start(int lesson_id, puzzle_start_request_t param, MonoBehaviour callback)
		{
			invoke("lesson/puzzle/start", callback, (object)new object[]{lesson_id, param});
		}

		public static void start_tutorialstep(int lesson_id, puzzle_start_request_t param, int tutorialstep, MonoBehaviour callback)
		{
			// The tutorial variants reuse the same route and only append the step. For example,
			// (5, p, 2) sends {5, p, 2}, where start sends {5, p}.
			invoke("lesson/puzzle/start", callback, (object)new object[]{lesson_id, param, tutorialstep});
		}

		public static void commit(int lesson_id, puzzle_end_request_t param, MonoBehaviour callback)
		{
			invoke("lesson/puzzle/commit", callback, (object)new object[]{lesson_id, param});
		}

		public static void commit_tutorialstep(int lesson_id, puzzle_end_request_t param, int tutorialstep, MonoBehaviour callback)
		{
			invoke("lesson/puzzle/commit", callback, (object)new object[]{lesson_id, param, tutorialstep});
		}

		public static void continueclock(string unique_id, int[] item_id, string puzzledata, MonoBehaviour callback)
		{
			// Sent on the snap route as an object array, because the values are of mixed types.
			invoke("lesson/puzzle/snap", callback, (object)new object[]{unique_id, item_id, puzzledata});
		}
        
        public static void enumerate(MonoBehaviour callback)
        {
            // Cleared first so sd_training reads null, not an earlier result, until it is assigned
            // again.
            DATAPOOL.root.sd_training = null;

            invoke("lesson/enum", callback);
        }
        
    }
}
