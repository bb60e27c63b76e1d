/*
 * Moves this object through the path points in order at speed (units per second), raises
 * OnEndOfThePath once on reaching the last one, and goes back to its start on a respawn.
 */
using UnityEngine;

public class MoveAlongPath : MonoBehaviour
{
	public Transform[] points;
	public float speed;
	public event System.Action OnEndOfThePath;

	private Transform _transform;
	private Vector3 _startPosition;
	private int _index;

	void Awake ()
	{
		_transform 			= transform;
		_startPosition 		= _transform.position;
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter 	+= Reset;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter 	-= Reset;
	}

	void Update ()
	{
		if(_index == points.Length)
		{
			return;
		}

		float _step 		= speed * Time.deltaTime;
		while(_index < points.Length)
		{
			Vector3 _target = points[_index].position;
			float _distance = Vector3.Distance(_transform.position, _target);
			if(_distance > _step)
			{
				_transform.position += (_target - _transform.position) * (_step / _distance);
				return;
			}
			_transform.position = _target;
			_step 			-= _distance;
			_index++;
		}

		if(OnEndOfThePath != null)
		{
			OnEndOfThePath();
		}
	}

	void Reset ()
	{
		_transform.position = _startPosition;
		_index 				= 0;
	}
}
