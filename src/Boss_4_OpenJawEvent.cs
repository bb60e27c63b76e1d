/*
 * Acts once: the first object tagged Boss to enter raises the static OnInstantiateBossProjectile,
 * which Boss_4_JawAnimation and Boss_4_ShootingFx listen to. GameManager.OnResetCharacter re-arms
 * it.
 */
using UnityEngine;

public class Boss_4_OpenJawEvent : MonoBehaviour {

	public static event System.Action OnInstantiateBossProjectile;

	private bool _hasTouched;
	
	private void OnEnable() {
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable() {
		GameManager.OnResetCharacter -= Reset;
	}

	private void OnTriggerEnter(Collider col) {
		
		if (col.CompareTag ("Boss") && !_hasTouched) {
			
			_hasTouched = true;

			if(OnInstantiateBossProjectile != null)
			{
				OnInstantiateBossProjectile();
			}
		}
	}

	private void Reset() {
		
		_hasTouched = false;
	}
}
