/*
 * Turns held keyboard keys into the 0/1 flags AcceptState reads and into matching Animator
 * booleans, and shows death when hearth sets die.
 */
using UnityEngine;

public class Player : MonoBehaviour
{

	public int key1;
	public int key2;
	public int key3;
	public int Key4; 
	public int Key5; 
	public int Key6;

	private Animator anim;

	public hearth HearthRef;


	

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
		
	void All()
	{
		Key4 = 0;
		Key5 = 0;
		Key6 = 0;
		key1 = 0;
		key2 = 0;
		key3 = 0;
		anim.SetBool("a", false);
		anim.SetBool("s", false);
		anim.SetBool("d", false);
		anim.SetBool("down", false);
		anim.SetBool("left", false);
		anim.SetBool("none", true);
		anim.SetBool("right", false);
		anim.SetBool("hurt", false);
	}

	void FixedUpdate ()
	{
		if (HearthRef.die) {
			anim.SetBool("die", true);
				}
		// In a frame where any key goes down, every flag is cleared first. Otherwise only the
		// first held key in the order a, d, s, left, down, right is set, and holding none clears
		// them all.
		if (Input.anyKeyDown) 
		{ 
			All();
		} 
		else if(Input.GetKey("a")) 
		{
			key1 = 1;
			anim.SetBool("a", true);
		}
		else if(Input.GetKey("d")) 
		{
			key3 = 1;
			anim.SetBool("d", true);
		}
		else if(Input.GetKey("s")) 
		{
			key2 = 1;
			anim.SetBool("s", true);
		}
		else if (Input.GetKey(KeyCode.LeftArrow)) 
		{
			Key4 = 1;
			anim.SetBool("left", true);
		} 
		else if (Input.GetKey(KeyCode.DownArrow)) 
		{
			Key5 = 1;
			anim.SetBool("down", true);
		} 
		else if (Input.GetKey(KeyCode.RightArrow)) 
		{
			Key6 = 1;
			anim.SetBool("right", true);
		}
		else 
		{ 
			
			All(); 
		}

	}
}
