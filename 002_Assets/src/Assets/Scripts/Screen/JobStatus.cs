/*
 * Controls a list icon that has a cursor child: Initialize stores the ID and wait count, finds the
 * Icon and Cursor children and hides the cursor, after which SetCursor and ReleaseCursor show or
 * hide it.
 */
using UnityEngine;

public class vhs_JobStatus : MonoBehaviour {
	private string				_id;
	private int					_wait;
	private bool				_isInitialize;
	private int					_counter;
	private GameObject			_image;
	private GameObject			_cursor;
	
	public vhs_JobStatus() : base() {}

	public void Initialize(
		string id,
		int waitframe = 0
	) {
		_id   = id;
		_wait = waitframe;
		_counter = 0;

		_image  = transform.Find("Icon").gameObject;
		_cursor = transform.Find("Cursor").gameObject;
		_cursor.SetActive( false );

		_isInitialize = true;
	}

	public void SetCursor() {
		// The null check makes this do nothing if Initialize has not yet found the cursor.
		if( _cursor != null ) {
			_cursor.SetActive( true );
		}
	}

	public void ReleaseCursor() {
		if( _cursor != null ) {
			_cursor.SetActive( false );
		}
	}

}
