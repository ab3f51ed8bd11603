using UnityEngine;

public class StartBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown() {
		// Loads build scene index 0. OnMouseDown needs a collider on this object.
		Application.LoadLevel (0);
		Debug.Log ("Test");
	}
}
