/*
 * Forwards a click to the root object, passing this object's name.
 */
using UnityEngine;

public class vhs_SelfMessage : MonoBehaviour
{
	private void OnClick()
	{
		GameObject go = transform.root.gameObject;
		go.SendMessage("OnClick", name, SendMessageOptions.DontRequireReceiver);
	}
}
