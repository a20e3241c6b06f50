// Stand-in for NGUI 2.x (Tasharen): NGUITools helpers the game calls.
using UnityEngine;

static public class NGUITools
{
	static public GameObject AddChild (GameObject parent)
	{
		return Attach(new GameObject(), parent);
	}

	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		return Attach(Object.Instantiate(prefab) as GameObject, parent);
	}

	static GameObject Attach (GameObject go, GameObject parent)
	{
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// taken out of its parent at once (a new child may take its name), destroyed at the end of the frame
	static public void Destroy (Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject) (obj as GameObject).transform.parent = null;
		Object.Destroy(obj);
	}

	static public void SetLayer (GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}
}
