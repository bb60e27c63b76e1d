/*
 * Launches the player from the end-of-level pad: on Player entry it optionally reverses the
 * motor's direction, copies this pad's speeds into PlayerMotor, calls PadJump and
 * PlayerState.FinalJump, plays the mushroom animation and sfx, and raises OnFinalJump. The
 * player's components are cached in Start, so a Player-tagged object must exist by then.
 */
using UnityEngine;
using System;

public class EndOfLevelJumpingPad : MonoBehaviour
{
	public bool reverseDirection ;
	public float jumpingPadVSpeed;
	public float jumpingPadHSpeed;
	public AudioClip sfx;

	public static event Action OnFinalJump;

	private PlayerMotor _playerMotor;
	private PlayerState _playerState;
	private MushroomAnimation _mushroomAnimation;

	private void Awake()
	{
		_mushroomAnimation = GetComponent<MushroomAnimation> ();
	}

	private void Start()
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
			
			// Speeds are written before PadJump is called, so that call sees this pad's values.
			_playerMotor.jumpingPadVSpeed = jumpingPadVSpeed;
			_playerMotor.jumpingPadHSpeed = jumpingPadHSpeed;
			_playerMotor.PadJump();
			_playerState.FinalJump();

			_mushroomAnimation.PlayMushroomAnimation();

			if(OnFinalJump != null) {
				OnFinalJump();
			}

			AudioManager.Instance.PlaySFX(sfx);
		}
	}
}
