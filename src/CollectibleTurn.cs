/*
 * Spins a collectible's mesh and optionally bobs it, but only while its child MeshIsVisible
 * reports it on camera; visibility events start a per-frame coroutine that ends once the flag
 * turns false.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(MeshIsVisible))]
public class CollectibleTurn : MonoBehaviour {
	
	private bool _isVisible = false;

	private Transform _transform;

	private float _turnSpeed = 150.0f;
	private float _positionOffset = 0.0f;
	private float _rotationOffset = 0.0f;
	private float _bounceHeight = 0.4f;
	private float _bounceSpeed = 3.0f;
	private Vector3 _startUpPosition = Vector3.zero;
	private Vector3 _startUpRotation = Vector3.zero;

	private MeshIsVisible _meshIsVisible;
	
	public bool canHover = true;
	
	void Awake()
	{
		_transform = transform;
		// Offsets come from world position so neighbouring collectibles spin and bob out of step;
		// for x 3 and y 2 the start yaw is 5 % 360 * 10 = 50 degrees.
		_positionOffset = _transform.position.x ;
		_rotationOffset = _transform.position.x + _transform.position.y;
		_startUpPosition = _transform.localPosition;
		_startUpRotation = new Vector3(0, _rotationOffset % 360 * 10, 0);

		// Exactly one child must hold the mesh; with none or several, only a debug-build error is
		// logged and _meshIsVisible is left unset.
		if( transform.childCount == 1 )
		{
			_meshIsVisible = transform.GetChildByName(0).gameObject.GetComponent<MeshIsVisible>();
		}
		else if (transform.childCount == 0)
		{
			if( Debug.isDebugBuild == true )
			{	
                    Logger.LogError("There isnt any object as CollectibleMesh!!!");
			}
		}
        else if (transform.childCount > 1)
		{
			if( Debug.isDebugBuild == true )
			{	
                    Logger.LogError("There are many object as CollectibleMesh!!!");
			}
		}
	}
	
	void OnEnable()
	{
		_meshIsVisible.OnVisibleByCamera += VisibleByCamera;
	}
	
	void OnDisable()
	{
		_meshIsVisible.OnVisibleByCamera -= VisibleByCamera;
	}

	IEnumerator TurnObject()
	{
		while( _isVisible == true )
		{		
			_transform.localEulerAngles = _startUpRotation + Vector3.up * ( Time.time * _turnSpeed );

			if( canHover == true )
			{
				// The bob swings 0.4 units above and below the start position, at 3 radians per
				// second.
				_transform.localPosition = _startUpPosition + Vector3.up * Mathf.Sin((Time.time + _positionOffset) * _bounceSpeed) * _bounceHeight;
			}

			yield return null;
		}	
	}

	void VisibleByCamera(bool isVisible)
	{
		_isVisible = isVisible;
		if( _isVisible == true )
		{
			StartCoroutine ("TurnObject");
		}
	}
}
