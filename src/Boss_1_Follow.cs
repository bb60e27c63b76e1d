/*
 * Moves a chasing boss along a path by choosing a target speed each frame from its distance to the
 * player, easing its real speed toward that target and passing the result to MoveAlongPath. A
 * check that runs once a second decides whether the player is still ahead. If the player is not
 * ahead, or is dead, the boss brakes to zero. BossActionTrigger events can pin the target speed or
 * play an angry animation, a death event plays a laugh, and a character reset restores the slow
 * starting speed. LateUpdate turns the mesh toward a smoothed copy of the player position that
 * Update stores.
 */
using UnityEngine;

public class Boss_1_Follow : MonoBehaviour {
	
	private MoveAlongPath _moveAlongPath;
	private PlayerMotor _playerMotor;
	private PlayerState _playerState;
	private Transform _player;
	private Transform _mesh;
	private Transform _transform;
	
	/// <summary>
	/// Distances are in world units. Under 8 the boss drops below the player's speed and attacks,
	/// from 8 to 17 it gains slightly, and at 17 or more it closes fast.
	/// </summary>
	private float _distanceThreshold = 8f;
	private float _maxDistanceThreshold = 17f;
	
	private float _maxSpeed = 29f;
	private float _lowSpeed = 14f;
	private float _reverseDistanceThreshold = 5f;
	private float _speed;
	private float _targetSpeed;
	private float _speedChangeRate;
	private Vector3 _finalPlayerPos;
	private Vector3 _refVel;
	private bool _playerIsInFront;
	private bool _overrideSpeed;
	
	private Animation _boss_1_Animation;
	
	private void Awake () {
		_transform = transform;
		_moveAlongPath = GetComponent<MoveAlongPath>();
		_mesh = _transform.FindChild( "_Mesh" );
		_speed = _lowSpeed;
		
		_boss_1_Animation = GetComponentInChildren<Animation>();
	}
	
	private void OnEnable () {
		BossActionTrigger.OnChangeSpeed += SpeedChange;
		BossActionTrigger.OnChangeAnimation += AnimationChange;
		GameManager.OnResetCharacter += Reset;
		DeathTrigger.OnPlayerIsDead += BossLaugh;
	}
	
	private void OnDisable () {
		BossActionTrigger.OnChangeSpeed -= SpeedChange;
		BossActionTrigger.OnChangeAnimation -= AnimationChange;
		GameManager.OnResetCharacter -= Reset;
		DeathTrigger.OnPlayerIsDead -= BossLaugh;
	}
	
	private void Start() {
		_player = GameObject.FindGameObjectWithTag( "Player" ).transform;
		_playerMotor = _player.GetComponent<PlayerMotor>();
		_playerState = _player.GetComponent<PlayerState>();
		// The first call comes after 0.01 s and later calls come every second, so _playerIsInFront
		// can lag by up to a second. Before the first call the flag is false, which holds the
		// target speed at zero.
		InvokeRepeating( "IsPlayerInFront", 0.01f, 1f );

		UnityHelper.Unity_PopAD();
	}
	
	private void Update () {
		if( !_overrideSpeed ) {
			if( _playerMotor.speed > 0f ) {
				if( Vector3.Distance( _transform.position, _player.position ) >= _maxDistanceThreshold ) {
					// Example: a player at speed 20 who is 18 units away gives a target of 30,
					// which the cap below clips to 29.
					_targetSpeed = _playerMotor.speed + 10f;
					_speedChangeRate = 10f;
					PlayAnimation( "Boss_1_Jaw_OpenCycle" );
				} else if( Vector3.Distance( _transform.position, _player.position ) >= _distanceThreshold ) {
					_targetSpeed = _playerMotor.speed + 3f;
					_speedChangeRate = 10f;
					PlayAnimation( "Boss_1_Jaw_OpenCycle" );
				} else {
					_targetSpeed = _playerMotor.speed - 4f;
					_speedChangeRate = 30f;
					PlayAnimation( "Boss_1_Attack" );
				}
			} else if( _playerMotor.speed <= 0f ) {
				_targetSpeed = _lowSpeed;
				_speedChangeRate = 20f;
			}
			
			// This runs after the distance branches so that it overrides whatever they chose.
			if( _playerIsInFront == false || _playerState.isDead ) {
				_targetSpeed = 0f;
				_speedChangeRate = 30f;
			}
			
			
			_targetSpeed = Mathf.Min( _targetSpeed, _maxSpeed );
		}
		
		// The speed moves by at most rate × deltaTime each frame. At a rate of 30 and a 0.02 s
		// frame, that is 0.6 per frame.
		_speed = Mathf.MoveTowards( _speed, _targetSpeed, ( Time.deltaTime * _speedChangeRate ) );
		_moveAlongPath.speed = _speed;
		
		_finalPlayerPos = _player.position;
	}
	
	
	private void LateUpdate() {
		Vector3 _curPos = Vector3.SmoothDamp( _mesh.position, _finalPlayerPos, ref _refVel, 1f );
		_mesh.LookAt( _curPos );
	}
	
	private void IsPlayerInFront() {
		// The player counts as in front unless the boss is more than 5 units past the player along
		// x.
		_playerIsInFront = _transform.position.x <= _player.position.x + _reverseDistanceThreshold ? true : false;
	}
	
	private void SpeedChange( bool overrideSpeed, float newSpeed ) {
		if( overrideSpeed ) {
			_overrideSpeed = true;
			_targetSpeed = newSpeed;
		} else {
			_overrideSpeed = false;
		}
	}
	
	private void PlayAnimation( string animationName ) {
		if( !_boss_1_Animation.IsPlaying( animationName ) ) {
			_boss_1_Animation.CrossFadeQueued( animationName, 0.2f, QueueMode.PlayNow );
		}
	}
	
	private void BossLaugh() {
		_boss_1_Animation.CrossFade( "Boss_1_Laugh", 0.1f );
	}
	
	private void AnimationChange() {
		_boss_1_Animation.CrossFade( "Boss_1_Angry", 0.1f );
	}
	
	
	private void Reset () {
		_overrideSpeed = false;
		_speed = _lowSpeed;
		// This marks the player as in front right away, so the boss need not wait for the next
		// periodic check.
		_playerIsInFront = true;
	}
	
}
