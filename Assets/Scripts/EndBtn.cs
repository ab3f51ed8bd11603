using UnityEngine;

public class EndBtn : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown() {
		Application.Quit ();
		Debug.Log ("Quit");
	}
}
