/*
 * The trigger of a PiecedStone: tells it when the player enters, so it shakes and breaks.
 */
using System;
using UnityEngine;

public class PiecedStoneTrigger : MonoBehaviour {

	public event Action OnPlayerTriggerEnter;

	void OnTriggerEnter(Collider col) {
		if (col.CompareTag("Player") && OnPlayerTriggerEnter != null) {
			OnPlayerTriggerEnter();
		}
	}
}
