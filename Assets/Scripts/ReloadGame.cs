using UnityEngine;

public class ReloadGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Reloads build scene index 1, starting the round over.
	/// </summary>
	void OnMouseDown() {
		Application.LoadLevel (1);
		Debug.Log ("Quit");
	}
}
