/*
 * Manages one item cell with two child objects: "Bg" shows the item texture and "Mask" marks the
 * cell as not selectable. Initialize must run first, because it finds both children, can move them
 * to another render layer and hides the mask. SetGraphic loads the texture, SetMask and
 * ReleaseMask show or hide the mask, and Selectable reads that state back.
 */
using UnityEngine;

public class vhs_PuzzleItem : MonoBehaviour
{
	public int _id;

	private GameObject _bg;
	private GameObject _mask;

	private GameObject _prefab;

	private staticdata.item _data;


	public GameObject prefab
	{
		get { return _prefab; }
		set { _prefab = value; }
	}

	public staticdata.item data
	{
		get { return _data; }
		set { _data = value; }
	}

	/// <summary>
	/// A layer of -1 leaves both children on their current layer.
	/// </summary>
	public void Initialize(GameObject prefab, int id, int layer=-1)
	{
		_prefab = prefab;
		_id = id;

		//------------------------------------ アイテム画像の取得
		_bg = transform.Find ("Bg").gameObject;

		//------------------------------------ マスクの取得
		_mask = transform.Find ("Mask").gameObject;

		//------------------------------------ 表示レイヤーの変更
		if(layer!=-1)
		{
			NGUITools.SetLayer(_bg, layer);
			NGUITools.SetLayer(_mask, layer);
		}
		_mask.SetActive(false);
	}

	public void SetGraphic(string bg)
	{
		SetTexture (_bg, "item_"+bg);
	}

	private void SetTexture(GameObject parent, string name)
	{
		UITexture texture = parent.GetComponent<UITexture>();

		// For bg "3", SetGraphic loads "item_image/item_3". The as cast gives null if the asset is
		// missing or is not a Texture2D.
		Texture2D tex = Resources.Load ("item_image/"+name) as Texture2D;

		texture.mainTexture = tex;
	}

	private void SetSprite(GameObject parent, string name)
	{
		UISprite texture = parent.GetComponent<UISprite>();

		texture.spriteName = name;
	}

	public void SetMask()
	{
		if(_mask!=null)
			_mask.SetActive(true);
	}

	public void ReleaseMask()
	{
		if(_mask!=null)
			_mask.SetActive(false);
	}

	public bool Selectable() {
		// This has no null check, unlike SetMask and ReleaseMask, so it depends on Initialize
		// having found the mask.
		return !_mask.activeSelf;
	}
}
