/*
 * Marks the start or end of a slide: when the Player enters, OnSliding is raised with true for a
 * start trigger and false for an end trigger, leaving the sliding itself to subscribers.
 */
using System;
using UnityEngine;

public class SlidingTrigger : MonoBehaviour {

	public enum TriggerState
	{
		start,
		end,
	}

	public TriggerState slideState;

	public static event Action<bool> OnSliding;

	void OnTriggerEnter(Collider col){
		if(col.CompareTag ("Player")){

			if(slideState == TriggerState.start){
				if(OnSliding != null)
				{
					OnSliding(true);
				}

			}else if(slideState == TriggerState.end){
				if(OnSliding != null)
				{
					OnSliding(false);
				}
			}
		}
	}
}
