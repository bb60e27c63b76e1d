using UnityEngine;

/// <summary>
/// The player's mode and state, read by PlayerFX, PlayerSFX, DaisyGildeEffect, the bosses and traps.
/// PlayerMotor sets the running states; this class takes death, reset, the rope (a trigger tagged
/// "VerticalModeUpTrigger" in, HorizontalModeAutoTrigger out) and the Z-lane pads.
/// </summary>
public class PlayerState : MonoBehaviour
{
	public enum CharacterMode
	{
		Horizontal,
		Vertical,
		ZJumping
	}

	public enum CharacterState
	{
		Running,
		Rolling,
		Sliding,
		PadJumping,
		ClimbingUp,
		StoppingOnTheRope,
		ZJumping,
		Gliding,
		Standing,
		Jumping,
		WallSliding,
		Swimming,
		Flying
	}

	public CharacterMode mode;
	public CharacterState state;
	public bool isDead;
	public bool isClimbingUp;

	private PlayerMotor _motor;

	private void Awake()
	{
		_motor = GetComponent<PlayerMotor>();
	}

	private void OnEnable()
	{
		DeathTrigger.OnPlayerIsDead += Dead;
		DeathTrigger.PlayerFinalMovement += FinalMovement;
		GameManager.OnResetCharacter += Reset;
		HorizontalModeAutoTrigger.OnHorizontalMode += HorizontalMode;
		ZJumpingPad.OnZJumpStartState += ZJumpStart;
		ZJumpingPad.OnZJumpEndState += ZJumpEnd;
	}

	private void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead -= Dead;
		DeathTrigger.PlayerFinalMovement -= FinalMovement;
		GameManager.OnResetCharacter -= Reset;
		HorizontalModeAutoTrigger.OnHorizontalMode -= HorizontalMode;
		ZJumpingPad.OnZJumpStartState -= ZJumpStart;
		ZJumpingPad.OnZJumpEndState -= ZJumpEnd;
	}

	// A rope: climb it (PlayerMotor moves up while ClimbingUp).
	private void OnTriggerEnter(Collider col)
	{
		if (!isDead && mode == CharacterMode.Horizontal && col.CompareTag("VerticalModeUpTrigger"))
		{
			mode = CharacterMode.Vertical;
			state = CharacterState.ClimbingUp;
			isClimbingUp = true;
		}
	}

	public void PadJump()
	{
		state = CharacterState.PadJumping;
	}

	// The end-of-level pad: the same leap as a pad jump.
	public void FinalJump()
	{
		state = CharacterState.PadJumping;
	}

	private void Dead()
	{
		isDead = true;
	}

	// The hazard throws the player back (x against the run direction) and up.
	private void FinalMovement(float xSpeed, float ySpeed)
	{
		_motor.Push(-xSpeed, ySpeed);
	}

	private void Reset()
	{
		isDead = false;
		isClimbingUp = false;
		mode = CharacterMode.Horizontal;
		state = CharacterState.Running;
	}

	// The top of a rope: back to running, with a hop onto the ledge.
	private void HorizontalMode(bool reverseDirection)
	{
		if (mode != CharacterMode.Vertical)
		{
			return;
		}

		mode = CharacterMode.Horizontal;
		state = CharacterState.Jumping;
		isClimbingUp = false;

		if (reverseDirection)
		{
			_motor.ReverseDirection();
		}
		_motor.Push(_motor.runSpeed, _motor.jumpSpeed);
	}

	private void ZJumpStart(int movingDirection)
	{
		mode = CharacterMode.ZJumping;
		state = CharacterState.ZJumping;
	}

	private void ZJumpEnd(int movingDirection)
	{
		mode = CharacterMode.Horizontal;
		state = CharacterState.Jumping;
	}
}
