using UnityEngine;
using LitJson;

public class protocol_test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// True only on the frame the left button goes down, not while held.
		if (Input.GetMouseButtonDown (0)) {
		}
	}
}
