/*
 * Spawns note prefabs on a time schedule and mirrors AcceptState's judgement onto this object's
 * Animator. FixedUpdate instantiates the Resources prefab named by inputkey[count] once the scene
 * time reaches starttime[count]. count only moves forward, so each entry spawns once. Update
 * copies angry and green into the Angry and Okay booleans.
 */
using UnityEngine;

public class Generate : MonoBehaviour {
	
	public float time;
	private int count;
	public AcceptState accpt;
	private Animator anim; 

	public bool damage;
	public bool green;


	public float[] starttime = {0.088f,0.582f,1.072f,1.565f,2.057f,2.549f,3.041f,3.533f,4.025f,4.517f,5.009f,5.501f,5.5f,6.2f,6.5f,7f,7.4f,7.9f,8.4f,8.9f,9.4f,9.9f,10.4f,10.9f,11.4f,11.8f,12.38f,12.8f,13.3f,13.8f,14.1f,14.4f,14.8f,15.3f,15.8f,16.2f,16.5f,16.5f,16.82f,17.29f,17.77f,18.16f,18.53f,18.74f,19.26f,19.7f,20.13f,20.5f,20.76f,21.24f,21.73f,21.9f,22.21f,22.71f,23.2f,23.6f,24f,24.4f,24.6f,25.1f,25.6f,26f,26.6f,27.1f,27.6f,28f,28.3f,29.1f,30f,30.3f,30.5f,30.8f,31f,31.29f  };
	public string[] inputkey = {"s","Down","s","Down","s","Down","s","Down","s","Down","s","Down","Right","Right","Right","s","Down","s","Down","s","Down","s","Down","s","Down","s","Down","s","Down","Right","Right","Right","s","Down","a","a","a","left","a","a","a","left","a","a","a","left","Right","Right","Right","d","d","a","a","a","left","a","a","a","left","Right","Right","Right","Left","a","d","a","d"};
	// Use this for initialization

	void Start () 
	{
		anim = GetComponent<Animator> ();  
	}
	void Update() 
	{
		damage = accpt.angry;
		green = accpt.green;

		if(green) {
			anim.SetBool("Okay", true);
		}else {
			anim.SetBool("Okay", false);
		}
		if(damage) {
			anim.SetBool("Angry", true);
		}else {
			anim.SetBool("Angry", false);
		}
	}
	void FixedUpdate ()
	{
		time =  Time.timeSinceLevelLoad; 
		// Spawning stops at the limit or at the end of the shorter array. The time counts from
		// the scene's load, so a reloaded round starts its schedule over.
		if(count < 73 && count < inputkey.Length && count < starttime.Length && time >= starttime[count]) 
		{
			// At most one note spawns per fixed step, so entries due together come out on
			// consecutive steps; e.g. at 0.6 s with count 1, 0.582 has passed, so a Down note
			// appears at (8, 4, 0) and count becomes 2.
			Instantiate(Resources.Load(inputkey[count]), new Vector3(8f, 4f, 0f), Quaternion.identity);
			count++;
		}

	}
}
