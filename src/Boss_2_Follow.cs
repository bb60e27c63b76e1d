/*
 * Moves a second boss along a path, easing its speed toward a target chosen from its distance to
 * the player. Within 30 units it outpaces the player by 3, from 30 to 35 it drops 10 below the
 * player's speed, and farther away it stops. The mesh looks through a smoothed point at a target
 * that starts at the origin and shifts to 5 units behind the boss on each projectile event. On
 * reset that target goes back to the origin, or, after any checkpoint, to 10 units behind the
 * reset marker. Trigger events can pin the speed and play the flee and shooting sounds.
 */
using UnityEngine;

public class Boss_2_Follow : MonoBehaviour {
	
	public AudioClip _bossShooting;
	public AudioClip _bossFlee;
	
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	
	private float _distanceThreshold = 30f;
	private float _maxDistanceThreshold = 35f;
	
	private float _maxSpeed = 23f;
	private float _lowSpeed = 13f;
	private float _speed;
	private float _targetSpeed;
	private float _speedChangeRate;
	private Vector3 _refVel;
	private bool _overrideSpeed;
	
	private bool _checkPointReached = false;
	private Vector3 _targetLookVector;
	private Transform _bossResetPoint;
	
	private void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild( "_Mesh" );
		_speed = _lowSpeed;
		_targetLookVector = Vector3.zero;
		// Needs a sibling named _BossResetPoint under the same parent, because Reset reads its
		// position once a checkpoint has been reached.
		_bossResetPoint = transform.parent.Find("_BossResetPoint");
	}
	
	private void OnEnable () {
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile += InstantiateProjectile;
		GameManager.OnResetCharacter += Reset;
		CheckPointTrigger.OnActivateCheckPoint += CheckPoint;
	}
	
	private void OnDisable () {
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		Boss_2_InstantiateProjectileTrigger.OnInstantiateProjectile -= InstantiateProjectile;
		GameManager.OnResetCharacter -= Reset;
		CheckPointTrigger.OnActivateCheckPoint -= CheckPoint;
	}
	
	private void Start() {
		_player = GameObject.FindGameObjectWithTag( "Player" ).transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();

		UnityHelper.Unity_PopAD();
	}
	
	private void Update () {
		if( !_overrideSpeed ) {
			if( _playerMotor.speed > 0f ) {
				if( Vector3.Distance( _transform.position, _player.position ) >= _maxDistanceThreshold ) {
					_targetSpeed = 0f;
					_speedChangeRate = 10f;
				} else if( Vector3.Distance( _transform.position, _player.position ) >= _distanceThreshold ) {
					// Example: with the player at speed 20 and 32 units away, the target is 10.
					_targetSpeed = _playerMotor.speed - 10f;
					_speedChangeRate = 10f;
				} else {
					_targetSpeed = _playerMotor.speed + 3f;
					_speedChangeRate = 10f;
				}
			} else if( _playerMotor.speed <= 0f ) {
				_targetSpeed = 0f;
				_speedChangeRate = 20f;
			}
			
			_targetSpeed = Mathf.Min( _targetSpeed, _maxSpeed );
		}
		
		_speed = Mathf.MoveTowards( _speed, _targetSpeed, ( Time.deltaTime * _speedChangeRate ) );
		_moveAlongPath.speed = _speed;
	}
	
	private void LateUpdate() {
		Vector3 _currentTargetLookVector = Vector3.SmoothDamp( _mesh.position, _targetLookVector, ref _refVel, 0.75f );
		_mesh.LookAt( _currentTargetLookVector );
	}
	
	private void SpeedChange( bool overrideSpeed, float newSpeed ) {
		if( overrideSpeed ) {
			_overrideSpeed = true;
			_targetSpeed = newSpeed;
			// Setting the rate here means a pinned speed is approached at 20 per second, whatever
			// rate the last Update left behind.
			_speedChangeRate = 20f;
		} else {
			_overrideSpeed = false;
		}
	}
	
	private void AnimationChange() {
		AudioManager.Instance.PlaySFX( _bossFlee, SoundType.SFX, 1f, 1f, true );
	}
	
	private void InstantiateProjectile() {
		_targetLookVector = _transform.position - new Vector3( 5f, 0, 0 );
		// A random pitch from 0.9 to 1.25 makes repeated shots sound different.
		float _pitch = Random.Range( 0.9f, 1.25f );
		AudioManager.Instance.PlaySFX( _bossShooting, SoundType.SFX, 1f, _pitch, true );
	}
	
	private void Reset () {
		_overrideSpeed = false;
		// _speed itself is kept, so the boss eases down from its current speed. Once the override
		// is cleared, the next Update replaces this target.
		_targetSpeed = 0f;
		
		if( _checkPointReached ) {
			_targetLookVector = _bossResetPoint.position - new Vector3( 10f, 0f, 0f );
		} else {
			_targetLookVector = Vector3.zero;
		}
	}
	
	private void CheckPoint( int id ) {
		// The id is ignored, and any checkpoint sets the flag.
		_checkPointReached = true;
	}
	
	
}
