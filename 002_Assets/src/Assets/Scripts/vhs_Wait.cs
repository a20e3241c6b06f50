/*
 * Calls the listener with "FINISH" once the given seconds pass, then removes this component;
 * without SetWait, it fires immediately.
 */
using System;
using UnityEngine;

public class vhs_Wait : MonoBehaviour
{
	private float mWaitTime;
	private Action<string> mlistener;

	public void SetWait(float wtime, Action<string> listener)
	{
		mWaitTime = Time.time + wtime;
		mlistener = listener;
	}

	private void Update()
	{
		if(mWaitTime <= Time.time)
		{
			if(mlistener != null)
		    {
				mlistener("FINISH");
			}
			Destroy(this);// 自身を消す
		}
    }
}
