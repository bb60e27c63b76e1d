/*
 * Acts once when an object tagged Boss enters this trigger: it broadcasts the speed setting and,
 * if overrideAnimation is set, an animation change to static listeners. _hasTouched blocks repeats
 * until GameManager.OnResetCharacter clears it.
 */
using UnityEngine;

public class BossActionTrigger : MonoBehaviour {

	public static event System.Action<bool, float> OnChangeSpeed;
	public static event System.Action OnChangeAnimation;

	public bool overrideSpeed = false;
	public bool overrideAnimation = false;
	public float newSpeed;

	private bool _hasTouched = false;

	private void OnEnable() {
		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable() {
		GameManager.OnResetCharacter -= Reset;
	}

	private void OnTriggerEnter(Collider col) {
		if (col.CompareTag ("Boss") && !_hasTouched) {
			
			_hasTouched = true;
			
			if(OnChangeSpeed != null)
			{
				// This is raised even when overrideSpeed is false; the flag is passed along with
				// newSpeed instead of being checked here.
				OnChangeSpeed (overrideSpeed, newSpeed);
			}
			
			if(overrideAnimation)
			{
				if(OnChangeAnimation != null)
				{
					OnChangeAnimation();
				}
			}
		}
	}

	private void Reset() {
		_hasTouched = false;
	}
}
