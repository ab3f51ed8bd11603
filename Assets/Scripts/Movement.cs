/*
 * Pushes a spawned note leftward and destroys it once no camera renders it.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
	public float speed = 5000f;
	public Vector2 maxVecolity = new Vector2(5,5);
	public float currentSpeed;
	private Rigidbody2D rigi;


	void OnBecameInvisible() {
		Destroy(this.gameObject);
	}


	void Start ()
	{
		rigi = GetComponent<Rigidbody2D> ();
	}

	void Update ()
	{
		currentSpeed = Mathf.Abs (rigi.velocity.x);
		float horizontal = 0f;
		float vertical = 0f;

		// Force is added only below maxVecolity.x, so a velocity of -6 gets no push.
		if (currentSpeed < maxVecolity.x) {
						horizontal = speed * -1f;
						GetComponent<Rigidbody2D>().AddForce(new Vector2(horizontal, vertical));
				}
	}




}
