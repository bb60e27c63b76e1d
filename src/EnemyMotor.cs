/*
 * Moves a CharacterController enemy left or right along the world X axis under gravity. It moves
 * only while a sibling _CheckDistance reports the player nearby. PlayerEnter(true) starts the
 * UpdateEnemy coroutine and a looping 3D walk sound, and on each frame that coroutine applies
 * gravity first and then motion. Entering a ReverseDirectionEnemy trigger flips the direction and
 * raises OnEnemyReverseDirection. A GameManager reset restores the start position, direction and
 * speed, and player death zeroes the speed and stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class EnemyMotor : MonoBehaviour 
{
	private CharacterController _enemyController;
	private Vector3 _moveVector;
	private float _gravity 	= 50f;
	private float _vSpeed;
	public float speed;
	public AudioClip walkSound;
	/// <summary>
	/// Raised after each direction flip; EnemySmoothMeshRotate listens to it to play a turn.
	/// </summary>
	public event System.Action OnEnemyReverseDirection;
	private Vector3 _startPosition;
	/// <summary>
	/// Starts at 1 and is multiplied by -1 on each reverse. It sets both the movement sign along X
	/// and the facing.
	/// </summary>
	private int _rotDirection 	= 1;
	public int rotDirection
	{
		get { return _rotDirection; }
		set { _rotDirection	= value; }
	}
	/// <summary>
	/// Blocks repeated flips while the enemy stays inside the same reverse trigger; it is cleared
	/// in OnTriggerExit.
	/// </summary>
	private bool _hasTouched;
	private Transform _transform;
	private int _startRotDirection;
	private float _startSpeed;
	private bool _canMove;
	private AudioSource _walkSoundSource;

	void Awake ()
	{
		_transform				= transform;
		_enemyController		= GetComponent<CharacterController>();
		_startPosition 			= _transform.position;
		_startSpeed				= speed;
		_startRotDirection 		= rotDirection;
	}

	void OnEnable()
	{
		GameManager.OnResetCharacter				+= Reset;
		DeathTrigger.OnPlayerIsDead					+= Dead;
		// Requires the parent to have a child named _CheckDistance with a CheckDistance component.
		_transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>().OnPlayerTrigger += PlayerEnter;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter				-= Reset;
		DeathTrigger.OnPlayerIsDead					-= Dead;
		_transform.parent.FindChild("_CheckDistance").GetComponent<CheckDistance>().OnPlayerTrigger -= PlayerEnter;
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("ReverseDirectionEnemy") && !_hasTouched)
		{
			_hasTouched 	= true;
			ReverseDirection();
			if(OnEnemyReverseDirection != null)
			{
				OnEnemyReverseDirection();
			}
		}
	}

	void OnTriggerExit(Collider col)
	{
		if(col.CompareTag("ReverseDirectionEnemy") && _hasTouched)
		{
			_hasTouched = false;
		}
	}

	IEnumerator UpdateEnemy ()
	{
		// The loop ends on the frame after _canMove becomes false.
		while(_canMove)
		{
			ProcessGravity();
			ProcessMotion();
			yield return null;
		}
	}

	void ProcessGravity ()
	{
		// Apply gravity
		if(_enemyController.isGrounded)
		{
			_vSpeed = 0;
		}
		// Gravity is still subtracted on a grounded frame, so vSpeed never stays at zero; e.g. at
		// 60 fps it is about -0.83 right after a grounded frame.
		_vSpeed -= Time.deltaTime * _gravity;
	}
	
	void ProcessMotion ()
	{
		_moveVector = Vector3.right * rotDirection;
		// For rotDirection of 1 or -1 the magnitude is already 1, so Normalize only acts on larger
		// values.
		if(_moveVector.magnitude > 1f)
		{
			_moveVector.Normalize();
		}
		
		// Multiply the normalized direction vector by the modified speed
		_moveVector *= speed;
		// Apply gravity. Multiply it by delta time to apply the gravity
		// per second, instead of per frame
		_moveVector = new Vector3(_moveVector.x, _vSpeed, _moveVector.z);

		RotateEnemy();
		
		// Move the controller
		_enemyController.Move(_moveVector * Time.deltaTime);
	}

	void RotateEnemy ()
	{
		Vector3 enemyRotation 	= Vector3.right * rotDirection;
		_transform.rotation		= Quaternion.LookRotation(enemyRotation);
	}

	void ReverseDirection ()
	{
		rotDirection *= -1;
	}

	/// <summary>
	/// Does not restart UpdateEnemy; movement resumes when the next PlayerEnter(true) arrives.
	/// </summary>
	void Reset ()
	{
		_transform.position		= _startPosition;
		rotDirection			= _startRotDirection;
		_hasTouched 			= false;
		speed					= _startSpeed;
		_vSpeed					= 0;
		if(_walkSoundSource)
		{
			AudioManager.Instance.StopSFX(_walkSoundSource);
		}
	}

	void Dead ()
	{
		speed 					= 0;
		StopCoroutine("UpdateEnemy");
		if(_walkSoundSource)
		{
			AudioManager.Instance.StopSFX(_walkSoundSource);
		}
	}

	void PlayerEnter (bool canMove)
	{
		_canMove				= canMove;
		if(_canMove)
		{
			StartCoroutine("UpdateEnemy");
			_walkSoundSource	= AudioManager.Instance.PlaySFX3d(walkSound, transform, 1f, false);
		}
		else if (!_canMove && _walkSoundSource)
		{
			// The walk sound stops here, and the coroutine exits on its own once it sees _canMove
			// is false.
			AudioManager.Instance.StopSFX(_walkSoundSource); 	
		}
	}
}
