/*
 * Judges each spawned note against the player's keys inside this trigger zone. While a note
 * overlaps the zone and its matching Player key flag is held, the note is destroyed and the green
 * (hit) state starts. A "Pattern" object that leaves unhit is destroyed and starts damage and
 * angry. Update times both states out, and it also flags damage when an arrow key is held with
 * nothing in the zone. Generate reads angry and green and hearth reads damage, so these public
 * flags are shared state.
 */
using UnityEngine;

public class AcceptState : MonoBehaviour {
	public Player play;

	public bool col;
	public float attackTimer;
	public float greenTimer;
	/// <summary>
	/// Number of colliders currently inside the zone; zero is what lets a held arrow key count as a
	/// miss in Update.
	/// </summary>
	public int collisionCount;
	private Animator anim;

	public bool damage;
	public bool green;
	public bool angry;

	// Use this for initialization
	void Start () {
		attackTimer = 0;
		anim = GetComponent<Animator> ();
		// damage starts true, so hearth's timer runs from the first frame until the first 0.2 s
		// timeout clears it.
		damage = true;
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		if(coll.gameObject.tag == "Pattern")
		{
			Destroy(coll.gameObject);
			damage = true;
			angry = true;
			anim.SetBool ("Damage", true);
			col = false;
			collisionCount--;
		}
	}
	/// <summary>
	/// Every collider that enters is counted; a hit or a "Pattern" exit takes it off again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll) {
		col = true;
		collisionCount ++;

	}



	void OnTriggerStay2D(Collider2D other) {
		// Each note name pairs with one Player flag: Down with Key5, Left with Key4, Right with
		// Key6, s with key2, a with key1, d with key3. The key must be held while the note
		// overlaps, and a hit lowers the count itself.
		if(other.gameObject.name == "Down(Clone)") {
			if(play.Key5 == 1) {
				Destroy (other.gameObject);
				green = true;
				col = false;
				collisionCount--;
				anim.SetBool ("Green", true);
			}
		}else if(other.gameObject.name == "Left(Clone)") {
			if(play.Key4 == 1) {
				Destroy (other.gameObject);
				green = true;
				col = false;
				collisionCount--;
				anim.SetBool ("Green", true);
			}
		}else if(other.gameObject.name == "Right(Clone)") {
			if(play.Key6 == 1) {
				Destroy (other.gameObject);
				green = true;
				col = false;
				collisionCount--;
				anim.SetBool ("Green", true);
			}
		}else if(other.gameObject.name == "s(Clone)") {
			if(play.key2 == 1) {
				Destroy (other.gameObject);
				green = true;
				col = false;
				collisionCount--;
				anim.SetBool ("Green", true);
			}
		}else if(other.gameObject.name == "a(Clone)") {
			if(play.key1 == 1) {
				Destroy (other.gameObject);
				green = true;
				col = false;
				collisionCount--;
				anim.SetBool ("Green", true);
			}
		}else if(other.gameObject.name == "d(Clone)") {
			if(play.key3 == 1) {
				Destroy (other.gameObject);
				green = true;
				col = false;
				collisionCount--;
				anim.SetBool ("Green", true);
			}
		}
	}
	

	// Update is called once per frame
	void Update () {
		// Damage and Green each stay on for just over 0.2 s, then clear; a miss's angry clears with
		// its damage.
		if (damage) 
		{
			attackTimer += Time.deltaTime;
		}
		if (green)
		{
			greenTimer += Time.deltaTime;
		}
		if (attackTimer > 0.2f) 
		{ 
			damage = false; 
			angry = false;
			anim.SetBool ("Damage", false);
			attackTimer = 0;
		}
		if (greenTimer > 0.2f) 
		{ 
			green = false; 
			anim.SetBool ("Green", false);
			greenTimer = 0;
		}
		if (collisionCount == 0) {
						// Only the arrow-key flags are checked here, so holding a, s or d with an
						// empty zone causes no damage.
						if(play.Key4 == 1 || play.Key5 == 1 || play.Key6 == 1) {
						damage = true;
						anim.SetBool ("Damage", true);
						Debug.Log("Damage");
						col = false;
					}
				}


}
}
