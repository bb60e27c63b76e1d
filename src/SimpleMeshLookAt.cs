/*
 * Points this transform at the object tagged Player every frame while a MeshIsVisible component in
 * its children reports the mesh visible. That callback starts or stops the LookAtToPlayer
 * coroutine, and LookAt uses negative Z as its up vector.
 */
using UnityEngine;
using System.Collections;

public class SimpleMeshLookAt : MonoBehaviour 
{
	private Transform _player;
	private bool _isPlayerNear;
	private Transform _meshTransform;
	private MeshIsVisible _onBecameVisibleEvent;

	void Awake ()
	{
		_meshTransform					= transform;
		_onBecameVisibleEvent 			= GetComponentInChildren<MeshIsVisible>();
	}

	void OnEnable()
	{
		_onBecameVisibleEvent.OnVisibleByCamera += BecameVisible;
	}

	void OnDisable()
	{
		_onBecameVisibleEvent.OnVisibleByCamera -= BecameVisible;
	}

	void Start ()
	{
		// Looked up once in Start, so a Player-tagged object must exist by then.
		_player 						= GameObject.FindGameObjectWithTag("Player").transform;
	}

	void BecameVisible (bool isVisible)
	{
		_isPlayerNear					= isVisible;
		if(_isPlayerNear)
		{
			StartCoroutine("LookAtToPlayer");
		}
		else if (!_isPlayerNear)
		{
			StopCoroutine("LookAtToPlayer");
		}
	}

	IEnumerator LookAtToPlayer ()
	{
		while(_isPlayerNear)
		{
			_meshTransform.LookAt(_player, -Vector3.forward);
			yield return null;
		}
	}
}
