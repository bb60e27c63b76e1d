/*
 * Jumping pad that, when the Player enters, optionally reverses the player's direction, writes
 * this pad's vertical and horizontal speeds into PlayerMotor, triggers the motor and state pad
 * jumps, and plays the mushroom animation and sfx. Unlike the end-of-level pad it raises no event.
 */
using UnityEngine;

public class JumpingPadSpeedChanger : MonoBehaviour
{
	public bool			reverseDirection ;
	public float 		jumpingPadVSpeed;
	public float 		jumpingPadHSpeed;
	public		AudioClip	sfx;

	private PlayerMotor _playerMotor;
	private PlayerState _playerState;
	private MushroomAnimation _mushroomAnimation;

	void Awake()
	{
		_mushroomAnimation = GetComponent<MushroomAnimation>();
	}

	void Start()
	{
		var player = GameObject.FindGameObjectWithTag("Player");
		
		if (player)
		{
			_playerMotor = player.GetComponent<PlayerMotor>();
			_playerState = player.GetComponent<PlayerState>();
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player")
		{
			if(reverseDirection)
			{
				_playerMotor.ReverseDirection();
			}
			
			// Written before PadJump is called, so the jump uses this pad's speeds rather than
			// whatever the last pad left on the motor.
			_playerMotor.jumpingPadVSpeed = jumpingPadVSpeed;
			_playerMotor.jumpingPadHSpeed = jumpingPadHSpeed;
			_playerMotor.PadJump();

			_playerState.PadJump();

			_mushroomAnimation.PlayMushroomAnimation();

			AudioManager.Instance.PlaySFX(sfx);
		}
	}
}
