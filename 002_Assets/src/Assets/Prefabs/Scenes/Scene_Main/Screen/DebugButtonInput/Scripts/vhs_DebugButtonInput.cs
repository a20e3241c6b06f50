/*
 * Keeps the integer typed into the child Input. On submit it parses the text, stores 0 and clears
 * the field if parsing fails, then calls the registered listener with "Update".
 */
using UnityEngine;

public class vhs_DebugButtonInput : MonoBehaviour
{
	int	_id;
	System.Action<string>	_listener;

	public void SetListener(System.Action<string> listener)
	{
		_listener = listener;
	}

	public int GetID()
	{
		return _id;
	}
	void OnSubmit()
	{
		_id = 0;
		UIInput		input = transform.Find("Input").GetComponent<UIInput>();
		string		text = input.text;
		if (int.TryParse(text, out _id) == false)
		{
			_id = 0;
			input.text = string.Empty;
		}

		Debug.Log("ID:"+_id);

		if (_listener != null)
		{
			_listener("Update");
		}
	}
}
