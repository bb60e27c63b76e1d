/*
 * Each frame Update reads and clears the jump tap, then picks one mover by mode: Run while running
 * or dead, Climb on a rope, or ZMove on a Z-lane pad jump. Each mover returns a velocity in units
 * per second, and Update turns it into a CharacterController move before writing speed and facing.
 * Triggers reach the motor through static events subscribed in OnEnable, and their handlers mostly
 * just set flags or speeds that the next Run reads. PlayerState calls Push and ReverseDirection
 * directly. Reset clears the motion flags on a respawn, but rotDirection and the position stay as
 * they are.
 */
using UnityEngine;

/// <summary>
/// Moves the player with its CharacterController: runs along X in rotDirection once the level has
/// started, jumps from the ground, one double jump, wall slides and wall jumps on "JumpingWall"
/// (through DetectCollider), glides while holding jump after the double jump, stops on the stop
/// button, and takes the triggers' modes: pads, swim, fly and wind, sliding, rope and Z-lane pads.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlayerMotor : MonoBehaviour
{
	public int rotDirection = 1;		// +1 runs to +X, -1 to -X
	public float runSpeed = 7f;
	public float slideSpeed = 10f;
	public float jumpSpeed = 12f;
	public float glideTime = 4f;
	public float doWallJumpThreshold = 3f;
	public float wallSlideSpeed = 3f;
	public float wallJumpVSpeed = 8f;
	public float wallJumpHSpeed = 20f;
	public float jumpingPadVSpeed = 20f;
	public float jumpingPadHSpeed = 10f;

	[HideInInspector] public float speed;	// speed along the run direction, 0 when standing
	[HideInInspector] public CharacterController controller;

	private float _acceleration = 30f;	// on the ground, towards the run (or stop) speed
	private float _gravity = -30f;
	private float _maxFallSpeed = -40f;
	private float _doubleJumpSpeed = 11f;
	private float _glideFallSpeed = -2f;
	private float _swimGravity = -8f;
	private float _swimStrokeSpeed = 6f;	// also the fastest sinking speed
	private float _flySpeed = 6f;
	private float _flyAcceleration = 20f;
	private float _climbSpeed = 5f;

	private PlayerState _state;
	private DetectCollider _detect;
	private PlayerSFX _sfx;
	private float _hSpeed;		// along the run direction (or the Z lane)
	private float _vSpeed;
	private float _windSpeed;
	private float _glideTimer;
	private bool _doubleJumped;
	private bool _wallSliding;
	private bool _gliding;
	private bool _swimming;
	private bool _flying;
	private bool _sliding;
	private bool _controlDisabled;
	private Vector3 _zForward = Vector3.right;


	#region UNITY_FUNCTIONS
	// ====================
	private void Awake()
	{
		controller = GetComponent<CharacterController>();
		_state = GetComponent<PlayerState>();
		_detect = GetComponent<DetectCollider>();
		_sfx = GetComponentInChildren<PlayerSFX>();
	}

	private void OnEnable()
	{
		SwimModeTrigger.OnSwimMode += SwimMode;
		FlyModeTrigger.OnFlyMode += FlyMode;
		FlyModeWindSpeedChangeTrigger.OnChangeWindSpeed += ChangeWindSpeed;
		ReverseDirectionTrigger.OnReverseDirection += ReverseDirection;
		SlidingTrigger.OnSliding += Sliding;
		ZJumpingPad.OnZPadJumpStart += ZPadJumpStart;
		ZJumpingPad.OnZPadJumpEnd += ZPadJumpEnd;
		ZJumpingPad.CurrentForwardVector += ForwardVector;
		MutePlayerControl.OnDisableControl += DisableControl;
		DeathTrigger.OnPlayerIsDead += PlayerIsDead;
		GameManager.OnResetCharacter += Reset;
	}

	private void OnDisable()
	{
		SwimModeTrigger.OnSwimMode -= SwimMode;
		FlyModeTrigger.OnFlyMode -= FlyMode;
		FlyModeWindSpeedChangeTrigger.OnChangeWindSpeed -= ChangeWindSpeed;
		ReverseDirectionTrigger.OnReverseDirection -= ReverseDirection;
		SlidingTrigger.OnSliding -= Sliding;
		ZJumpingPad.OnZPadJumpStart -= ZPadJumpStart;
		ZJumpingPad.OnZPadJumpEnd -= ZPadJumpEnd;
		ZJumpingPad.CurrentForwardVector -= ForwardVector;
		MutePlayerControl.OnDisableControl -= DisableControl;
		DeathTrigger.OnPlayerIsDead -= PlayerIsDead;
		GameManager.OnResetCharacter -= Reset;
	}

	private void Update()
	{
		float dt = Time.deltaTime;
		// The tap is read before it is cleared, so a tap made while dead, muted or on a rope is
		// dropped rather than kept for later.
		bool jump = PlayerInput.jumpButtonDown && !_state.isDead && !_controlDisabled;
		PlayerInput.jumpButtonDown = false;	// one tap, one jump

		Vector3 move;
		// Death is checked before mode, so a dead player on a rope or Z pad still goes through Run
		// and falls under gravity after a death throw.
		if (_state.isDead || _state.mode == PlayerState.CharacterMode.Horizontal)
		{
			move = Run(jump, dt);
		}
		else if (_state.mode == PlayerState.CharacterMode.Vertical)
		{
			move = Climb();
		}
		else
		{
			move = ZMove(dt);
		}

		// Run, Climb and ZMove return speeds, and Move wants a displacement, hence the
		// multiplication by dt.
		controller.Move(move * dt);
		// Hitting a ceiling drops the upward speed at once, so the player does not stay pressed
		// under it until gravity uses that speed up.
		if ((controller.collisionFlags & CollisionFlags.Above) != 0 && _vSpeed > 0)
		{
			_vSpeed = 0;
		}

		if (!_state.isDead && _state.mode == PlayerState.CharacterMode.Horizontal)
		{
			SetRunState();
		}
		// A negative _hSpeed, or any speed while dead, is reported as 0.
		speed = (_state.isDead || _hSpeed < 0) ? 0 : _hSpeed;
		transform.rotation = Quaternion.LookRotation(_state.mode == PlayerState.CharacterMode.ZJumping ? _zForward : Vector3.right * rotDirection);
	}
	#endregion


	#region CUSTOM_FUNCTIONS
	// ====================
	private Vector3 Run(bool jump, float dt)
	{
		bool grounded = controller.isGrounded;
		bool dead = _state.isDead;

		if (grounded && _vSpeed <= 0)
		{
			if (!_flying)
			{
				// A small downward speed keeps pressing the controller into the ground, so
				// isGrounded stays true on the next frame. Flying skips this so the fly target
				// keeps control.
				_vSpeed = -2f;	// keeps the controller on the ground
			}
			_doubleJumped = false;
			_glideTimer = 0;

			float target = 0;
			bool stop = PlayerInput.stopButtonHold && !_controlDisabled && !_sliding;
			if (!dead && !stop && GameManager.Instance.levelHasStarted && !GameManager.Instance.reachFinish)
			{
				target = _sliding ? slideSpeed : runSpeed;
			}
			// Speed changes only on the ground. For example, from 0 to runSpeed 7 at 30 per second
			// takes about 0.23 s. In the air the last speed is kept, so a wall-jump push of 20
			// lasts until landing.
			_hSpeed = Mathf.MoveTowards(_hSpeed, target, _acceleration * dt);
		}

		// The tap goes to the first case that fits: a swim stroke, then a ground jump, then a wall
		// jump, then the one double jump.
		if (jump && !_flying)
		{
			if (_swimming)
			{
				_vSpeed = _swimStrokeSpeed;
				if (_sfx != null) _sfx.JumpSFX();
			}
			else if (grounded)
			{
				_vSpeed = jumpSpeed;
				if (_sfx != null) _sfx.JumpSFX();
			}
			else if (_detect.HitTheWall() || _detect.WallJumpCheckNear())
			{
				// The run direction is turned first, so the push of wallJumpHSpeed carries the
				// player away from the wall. Push also gives back the double jump.
				ReverseDirection();
				Push(wallJumpHSpeed, wallJumpVSpeed);
				if (_sfx != null) _sfx.WallJumpSFX();
			}
			else if (!_doubleJumped)
			{
				_doubleJumped = true;
				_vSpeed = _doubleJumpSpeed;
				if (_sfx != null) _sfx.DoubleJumpSFX();
			}
		}

		if (_flying && !dead)
		{
			// The hold lifts, letting go sinks, the wind adds its own vertical speed.
			float target = (PlayerInput.jumpButtonHold ? _flySpeed : -_flySpeed) + _windSpeed;
			_vSpeed = Mathf.MoveTowards(_vSpeed, target, _flyAcceleration * dt);
		}
		else
		{
			// For example, a jump of 12 against a gravity of -30 reaches its top after 0.4 s, at
			// 12²/60 = 2.4 units high. In water the player sinks no faster than 6.
			_vSpeed = Mathf.Max(_vSpeed + (_swimming ? _swimGravity : _gravity) * dt, _swimming ? -_swimStrokeSpeed : _maxFallSpeed);
		}

		bool wasWallSliding = _wallSliding;
		// A wall slide needs the player to be falling and touching a wall in the air. It caps the
		// fall at wallSlideSpeed, which is 3 by default.
		_wallSliding = !grounded && !dead && !_flying && _vSpeed < 0 && _detect.HitTheWall();
		if (_wallSliding)
		{
			_vSpeed = Mathf.Max(_vSpeed, -wallSlideSpeed);
			if (_sfx != null) _sfx.WallSlide();
		}
		else if (wasWallSliding && _sfx != null)
		{
			_sfx.Fall();
		}

		// A glide needs the double jump to be spent, a fall, and jump held, and it lasts at most
		// glideTime (4 s by default). Landing or Push resets the timer.
		_gliding = !grounded && !dead && !_swimming && !_flying && !_wallSliding && !_controlDisabled &&
			_doubleJumped && _vSpeed < 0 && PlayerInput.jumpButtonHold && _glideTimer < glideTime;
		if (_gliding)
		{
			_glideTimer += dt;
			_vSpeed = Mathf.Max(_vSpeed, _glideFallSpeed);
		}

		// Z is 0 in Run, so the player keeps its current lane.
		return new Vector3(_hSpeed * rotDirection, _vSpeed, 0);
	}

	private Vector3 Climb()
	{
		bool stop = PlayerInput.stopButtonHold && !_controlDisabled;
		// Climb sets the state itself, because SetRunState runs only in Horizontal mode.
		_state.state = stop ? PlayerState.CharacterState.StoppingOnTheRope : PlayerState.CharacterState.ClimbingUp;
		if (_sfx != null)
		{
			if (stop) _sfx.StopWhileClimbing();
			else _sfx.CLimbUpDown();
		}

		// Speeds are zeroed so that leaving the rope starts from the hop that
		// PlayerState.HorizontalMode pushes.
		_hSpeed = 0;
		_vSpeed = 0;
		return Vector3.up * (stop ? 0 : _climbSpeed);
	}

	private Vector3 ZMove(float dt)
	{
		// Nothing changes _hSpeed here, so the Z-lane crossing keeps the speed that ZPadJumpStart
		// pushed.
		if (controller.isGrounded && _vSpeed < 0)
		{
			_vSpeed = -2f;
		}
		_vSpeed = Mathf.Max(_vSpeed + _gravity * dt, _maxFallSpeed);

		return _zForward * _hSpeed + Vector3.up * _vSpeed;
	}

	private void SetRunState()
	{
		PlayerState.CharacterState s;
		// Swimming and flying take priority over everything else. PadJumping set by PlayerState
		// stays while in the air and ends on landing, when Running or Standing replaces it.
		if (_swimming) s = PlayerState.CharacterState.Swimming;
		else if (_flying) s = PlayerState.CharacterState.Flying;
		else if (controller.isGrounded) s = _sliding ? PlayerState.CharacterState.Sliding : (_hSpeed > 0 ? PlayerState.CharacterState.Running : PlayerState.CharacterState.Standing);
		else if (_gliding) s = PlayerState.CharacterState.Gliding;
		else if (_wallSliding) s = PlayerState.CharacterState.WallSliding;
		else if (_state.state == PlayerState.CharacterState.PadJumping) s = PlayerState.CharacterState.PadJumping;
		else s = PlayerState.CharacterState.Jumping;
		_state.state = s;
	}

	public void PadJump()
	{
		Push(jumpingPadHSpeed, jumpingPadVSpeed);
	}

	/// <summary>Throws the player: hSpeed along the run direction, vSpeed up; the double jump is back.</summary>
	public void Push(float hSpeed, float vSpeed)
	{
		_hSpeed = hSpeed;
		_vSpeed = vSpeed;
		// Any push gives back the double jump and a fresh glide.
		_doubleJumped = false;
		_glideTimer = 0;
	}

	public void ReverseDirection()
	{
		rotDirection = -rotDirection;
	}

	private void SwimMode(bool canSwim)
	{
		_swimming = canSwim;
	}

	private void FlyMode(bool canFly)
	{
		_flying = canFly;
	}

	private void ChangeWindSpeed(bool active, float windSpeed)
	{
		_windSpeed = active ? windSpeed : 0;
	}

	private void Sliding(bool sliding)
	{
		_sliding = sliding;
		if (sliding && _sfx != null) _sfx.SlidingOnIceSFX();
	}

	private void ForwardVector(Vector3 forward)
	{
		// The vector is normalized so that _hSpeed is the real speed along the lane.
		_zForward = forward.normalized;
	}

	private void ZPadJumpStart(float vSpeed, float hSpeed, bool reverseDirection)
	{
		if (reverseDirection)
		{
			ReverseDirection();
		}
		Push(hSpeed, vSpeed);
	}

	// Lands in the end pad's lane and runs on along X.
	private void ZPadJumpEnd(Vector3 endPosition)
	{
		Vector3 p = transform.position;
		// Only z snaps to the end pad, so x and y keep where the jump carried the player.
		transform.position = new Vector3(p.x, p.y, endPosition.z);
	}

	private void DisableControl()
	{
		// Control stays off until Reset, because no handler here turns it back on.
		_controlDisabled = true;
	}

	private void PlayerIsDead()
	{
		// With _hSpeed at 0, and Run's ground target at 0 while dead, only a push such as
		// PlayerState.FinalMovement moves a dead player sideways.
		_hSpeed = 0;
	}

	private void Reset()
	{
		_hSpeed = 0;
		_vSpeed = 0;
		_windSpeed = 0;
		_glideTimer = 0;
		_doubleJumped = false;
		_wallSliding = false;
		_gliding = false;
		_swimming = false;
		_flying = false;
		_sliding = false;
		_controlDisabled = false;
		_zForward = Vector3.right;
		speed = 0;
	}
	#endregion
}
