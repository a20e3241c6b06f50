// Stand-in for NGUI 2.x (Tasharen): UICheckbox, toggled by a click; checkboxes sharing a radioButtonRoot act as one radio group.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;
	public bool startsChecked = true;

	bool mChecked = true;
	bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	protected void Awake ()
	{
		mChecked = startsChecked;
	}

	protected void Start ()
	{
		mStarted = true;
	}

	protected void OnClick ()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set (bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			return;
		}
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
		{
			UICheckbox[] cbs = radioButtonRoot.GetComponentsInChildren<UICheckbox>(true);
			for (int i = 0; i < cbs.Length; ++i)
			{
				UICheckbox cb = cbs[i];
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
			}
		}
		// Only the flag changes here; NGUI's UICheckbox also shows or hides its check sprite and
		// notifies listeners.
		mChecked = state;
	}
}
