/*
 * Turns this transform toward the Player-tagged object every frame, with no visibility or distance
 * condition.
 */
using UnityEngine;

public class Boss_3_Eyes_Follow : MonoBehaviour {

	private Transform _player;
	private Transform _transform;

	private void Start () {

		_transform = transform;
		
		_player = GameObject.FindGameObjectWithTag ("Player").transform;
	}


	private void Update () {

		_transform.LookAt (_player);
	}
}
