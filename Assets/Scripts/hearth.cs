/*
 * Marks one heart blue for each 0.2 s that AcceptState's damage stays on; the third also sets die,
 * which Player shows.
 */
using UnityEngine;

public class hearth : MonoBehaviour {

	public hearthitem hearth1;
	public hearthitem hearth2;
	public hearthitem hearth3;
	
	public AcceptState acptSt;
	public float attackTimer;
	public bool die;
	
	// Update is called once per frame
	void Update () {
		if(acptSt.damage) {
			if(!hearth1.turnblue && attackTimer > 0.2f) {
				hearth1.turnblue = true;
				attackTimer = 0;}
			else if(!hearth2.turnblue && attackTimer > 0.2f) {
				hearth2.turnblue = true;
				attackTimer = 0;
			}
			else if(!hearth3.turnblue && attackTimer > 0.2f) {
				hearth3.turnblue = true;
				attackTimer = 0;
				die = true;
			}
		}
		// attackTimer is not reset when damage ends, so short damage spells add up toward the next
		// heart.
		if(acptSt.damage) {
			attackTimer += Time.deltaTime;
		}

	}
}
