/*
 * Replaces CheckDistance's trigger entry: an object tagged Boss sends true, and EventTimer sends
 * false three seconds later. Entries are ignored while the inherited isPlayerNear is true.
 */
using UnityEngine;
using System.Collections;

public class Boss_4_Projectile_CheckDistance : CheckDistance {

	private float _waitTime = 3f;

	public override void OnTriggerEnter (Collider col) {
		
		if (col.CompareTag ("Boss") && !isPlayerNear) {
		
			SendEvent(true);
			StartCoroutine ("EventTimer");
		}
	}

	private IEnumerator EventTimer () {
		yield return new WaitForSeconds (_waitTime);
		SendEvent (false);
	}
	
}
