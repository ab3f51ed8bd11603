using UnityEngine;

public class hearthitem : MonoBehaviour {
	public bool turnblue;
	private Animator anim; 
	// Use this for initialization
	void Start () {
	turnblue = false;
	anim = GetComponent<Animator> ();  
	}
	
	// Update is called once per frame
	void Update () {
		// Blue stays latched. This script never sets it back to false.
		if(turnblue){
			anim.SetBool("blue", true);
				}
	}
}
