/*
 * Turns the _MeshTransform child 180 degrees over 0.2 s through the inherited ProcessRotation
 * coroutine. This happens whenever the sibling EnemyMotor reverses direction, or when SmoothRotate
 * is called, and the motor's current rotDirection is passed along.
 */
using UnityEngine;

public class EnemySmoothMeshRotate : SmoothMeshRotate 
{
	private EnemyMotor _enemyMotor;
	private float _rotationDuration 		= 0.2f;

	void Awake ()
	{
		_enemyMotor 					= GetComponent<EnemyMotor>();
		// Sets the inherited mesh field that ProcessRotation rotates.
		_meshTransform					= transform.FindChild("_MeshTransform");
	}

	void OnEnable()
	{
		_enemyMotor.OnEnemyReverseDirection += ReverseDirection;
	}

	void OnDisable()
	{
		_enemyMotor.OnEnemyReverseDirection	-= ReverseDirection;
	}

	public void SmoothRotate()
	{
		StartCoroutine(ProcessRotation(180f, _enemyMotor.rotDirection, _rotationDuration, 0f));
	}

	void ReverseDirection ()
	{
		StartCoroutine(ProcessRotation(180f, _enemyMotor.rotDirection, _rotationDuration, 0f));
	}
}
