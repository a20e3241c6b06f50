/*
 * Serial code routes: enumerate sends a null string payload, and input sends the id and code as a
 * two-element int array.
 */
using UnityEngine;
using LitJson;

namespace protocol
{
	public class serialcode : request_0 {

        public static void enumerate(MonoBehaviour callback)
        {
            invoke("serial/enum", callback, (string)null);
        }
        
        public static void input(int serial_id, int serial_code, MonoBehaviour callback)
        {
            invoke("serial/input", callback, (object)new int[]{serial_id, serial_code});
        }
	}
}
