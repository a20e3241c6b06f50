/*
 * Requests named tables; the single-name overload wraps the name in a one-element array and
 * delegates, so both overloads send the same shape.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class staticdata : request_0 {


		public static void enumerate(string[] table_names, MonoBehaviour callback)
		{
			invoke("staticdata/enumerate", callback, (object)table_names);
		}

		public static void enumerate(string table_name, MonoBehaviour callback)
		{
			enumerate(new string[] {table_name}, callback);
		}
	}
}
