/*
 * Queues UnityTaskHolder objects from any caller and runs them on Unity's main loop. AddTask
 * appends under a lock, and each Update calls Exec on every queued task and then clears the list
 * under the same lock. Instance finds an existing component or creates a non-editable GameObject
 * carrying one. OnDestroy aborts whatever is still pending and nulls the list, so later Updates
 * skip it.
 */
using UnityEngine;
using System.Collections.Generic;
using VGThreadUtil;


public class VGThreadPumpBehaviour : MonoBehaviour
{
	List<UnityTaskHolder> _taskList;
	string _lockObject;
	
	static VGThreadPumpBehaviour instance_ = null;
	static void EnsureInstance() {
		if (instance_ == null) {
			instance_ = FindObjectOfType(typeof(VGThreadPumpBehaviour)) as VGThreadPumpBehaviour;
			if (instance_ == null) {
				GameObject inst = new GameObject("[VGThreadPumpBehaviour]");
				inst.hideFlags = HideFlags.NotEditable;
				instance_ = inst.AddComponent<VGThreadPumpBehaviour>();
				instance_.EnsureMyInstances();
			}
		}
	}
	
	void EnsureMyInstances () {
		_taskList = new List<UnityTaskHolder>();
		// The lock object is a new string for each instance, formatted from a random value.
		_lockObject = string.Format("{0}", UnityEngine.Random.value);
		return;
	}
	
	public static VGThreadPumpBehaviour Instance {
		get {
			EnsureInstance();
			return instance_;
		}
	}
	
	public void AddTask(UnityTaskHolder uth) {
		lock (_lockObject) {
			_taskList.Add(uth);
		}
		return;
	}
	
	void OnDestroy()
	{
		lock (_lockObject) {
			if (_taskList != null) {
				foreach (var task in _taskList) {
					task.Abort();
				}
				_taskList.Clear();
			}
			_taskList = null;
		}
	}

	// Use this for initialization
	void Start () {
		return;
	}
	
	void Update () {
		lock(_lockObject) {
			if (_taskList != null) {
				foreach (var task in _taskList) {
					task.Exec();
				}
				_taskList.Clear();
			}
		}
	}
}
