/*
 * Spawns up to ten firework objects under a panel at given local positions, holding them in a
 * lazily created array so Release can destroy them together.
 */
using UnityEngine;

public class vhs_Fireworks : MonoBehaviour {
	private const int _MAX_NUM = 10;
	
	public GameObject _fireworkPrefab;
	public GameObject _mPanel;
	
	GameObject[] _fireworks;
	int _count;
	
	public void Play(Vector3 posv){
		if (_fireworks == null){
			_fireworks = new GameObject[_MAX_NUM];
			_count = 0;
		}
		if (_count >= _MAX_NUM)
			return;

		_fireworks[_count] = NGUITools.AddChild(_mPanel, _fireworkPrefab);
		_fireworks[_count].transform.localScale = new Vector3(4, 4, 1);
		_fireworks[_count].transform.localPosition = posv;
		_count++;
	}
	
	public void Release(){
		if (_fireworks == null)
			return;
					
		for (int i = 0; i < _fireworks.Length; i++){
			if (_fireworks[i] == null)
				continue;
				
			Destroy(_fireworks[i]);
			_fireworks[i] = null;
		}
		// Nulling the array makes the next Play allocate a fresh one and restart the count at
		// zero.
		_fireworks = null;
	}
}
