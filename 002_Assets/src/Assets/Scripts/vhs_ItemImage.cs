/*
 * Shows an item picture loaded from the Resources folder after a frame delay, plus a selection
 * cursor that can be turned on and off. Initialize caches and hides the Image and Cursor children,
 * and it starts a counter only when the id is not empty. Update counts frames up to the wait and
 * then loads item_image/item_ plus the id, once.
 */
using UnityEngine;
using static VGDownloader;

public class vhs_ItemImage : MonoBehaviour {

	private string	_id;
	private int		_wait;
	private bool	_isInitialize;

	private GameObject		_image;
	private GameObject		_cursor;

	/// <summary>
	/// -1 means no load is pending.
	/// </summary>
	private int			_counter = -1;

	//*************************************
	// 初期化
	//*************************************
	public void Initialize(string id, int waitframe=0)
	{
		_id = id;
		_wait = waitframe;
		// With an empty id the counter stays at -1, so Update never loads a picture.
		if( _id != string.Empty ){
			_counter = 0;
		}
		_image					= transform.Find("Image"				).gameObject;
		_cursor					= transform.Find("Cursor"				).gameObject;

		_image.SetActive(false);
		_cursor.SetActive(false);

		_isInitialize = true;
	}

	//*************************************
	// 更新
	//*************************************
	void Update() {
		if( !_isInitialize ) return;
		if( _counter == -1 ) return;
		_counter++;
		// With waitframe 0 the load runs on the first Update after Initialize.
		if( _counter < _wait ) return;

		_counter = -1;
		SetTexture( _image, "item_"+_id );
	}

	//*************************************
	// ローカルテクスチャー設定
	//*************************************
	private void SetTexture( GameObject texture, string name ){
		UITexture tex = texture.GetComponent<UITexture>();
		Texture2D texture2D = Resources.Load("item_image/"+name) as Texture2D;
		tex.mainTexture = texture2D;
		texture.SetActive (true);
	}

	//*************************************
	// 選択カーソル
	//*************************************
	public void SetCursor()
	{
		if (_cursor != null) {
			_cursor.SetActive (true);
		}
	}
	public void ReleaseCursor()
	{
		if(_cursor != null){
			_cursor.SetActive(false);
		}
	}
}
