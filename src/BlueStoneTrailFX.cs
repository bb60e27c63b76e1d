/*
 * Flies this object from its start point toward BlueStoneFxManager's trail target for 0.75 s, then
 * snaps it back to that start point. MoveTrail starts a coroutine that first tilts the object to a
 * random pitch. On each frame it turns the object's forward toward the target and moves it forward
 * at a constant speed.
 */
using UnityEngine;
using System.Collections;

public class BlueStoneTrailFX : MonoBehaviour 
{
	private Transform _transform;
	private Vector3 _startPosition;
	private float _speed				= 40f;
	private float _duration				= 0.75f;

	void Awake ()
	{
		_transform						= transform;
	}

	void Start ()
	{
		// Read in Start, and every run of MoveTrailFX ends by returning here.
		_startPosition					= _transform.position;
	}

	public void MoveTrail ()
	{
		StartCoroutine("MoveTrailFX");
	}
	
	IEnumerator MoveTrailFX ()
	{
		float _t						= 0.0f;
		// The int overload of Random.Range excludes its maximum, so the starting pitch is a whole
		// number of degrees from -60 to 59.
		float _rndX						= Random.Range(-60, 60);
		Vector3 _newRot					= new Vector3(_rndX, _transform.eulerAngles.y, _transform.eulerAngles.z);
		_transform.eulerAngles			= _newRot;
		while(_t < _duration)
		{
			_t							+= Time.deltaTime;
			float _step					= Time.deltaTime * 15f;
			Vector3 _targetDir			= BlueStoneFxManager.Instance.trailTarget - _transform.position;
			// Turns at most 15 radians per second toward the target, so the path bends gradually
			// instead of snapping straight onto it.
			Vector3 _newDir				= Vector3.RotateTowards(_transform.forward, _targetDir, _step, 0.0f);
			_transform.rotation			= Quaternion.LookRotation(_newDir);
			_transform.Translate(Vector3.forward * Time.deltaTime * _speed);
			yield return null;
		}
		_transform.position				= _startPosition;

	}
}
