/*
 * Turns the _Transform child toward the player every frame while a CheckDistance reports the
 * player near, and stops when it reports false. The CheckDistance is looked up in Awake so that
 * OnEnable can subscribe to it.
 */
using UnityEngine;
using System.Collections;

public class EnemiesLookAt : MonoBehaviour {

	private Transform _player;
	private CheckDistance _checkDistance;
	private bool _isPlayerNear;

	private Transform _movingTransform;

	private void Awake () {

		// A _CheckDistance sibling takes precedence; otherwise the child with that name and its
		// descendants are searched. If neither exists, the chained call fails with a null
		// reference.
		if (transform.parent.FindChild ("_CheckDistance")) {
			
			_checkDistance = transform.parent.FindChild ("_CheckDistance").GetComponent<CheckDistance> ();

		}else {
			
			_checkDistance = transform.FindChild ("_CheckDistance").GetComponentInChildren<CheckDistance> ();
		}

		_movingTransform = transform.FindChild ("_Transform");
	}

	private void OnEnable() {	
		_checkDistance.OnPlayerTrigger += PlayerEnter;
	}
	
	private void OnDisable() {	
		_checkDistance.OnPlayerTrigger -= PlayerEnter;
	}

	private void Start () {
		_player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	private void PlayerEnter(bool isPlayerNear)
	{
		_isPlayerNear = isPlayerNear;

		if (_isPlayerNear) {			
			StartCoroutine ("LookAtToPlayer");
		} else {
			StopCoroutine ("LookAtToPlayer");
		}
	}
	
	private IEnumerator LookAtToPlayer()
	{
		
		while (_isPlayerNear) {			
			_movingTransform.LookAt (_player);
			
			yield return null;
		}

	}

}
