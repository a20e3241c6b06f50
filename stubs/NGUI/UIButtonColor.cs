// Stand-in for NGUI 2.x (Tasharen): UIButtonColor; isEnabled switches the button and its collider (a disabled button takes no touch).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider[] cols = GetComponents<Collider>();
			return cols.Length == 0 || cols[0].enabled;
		}
		set
		{
			Collider[] cols = GetComponents<Collider>();
			if (cols.Length > 0) cols[0].enabled = value;
			enabled = value;
		}
	}
}
