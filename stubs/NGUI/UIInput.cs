// Stand-in for NGUI 2.x (Tasharen): UIInput keeps its text, shows it on its label, and on submit sends functionName to eventReceiver.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label == null) label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mText;
		}
	}

	public void Submit ()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
