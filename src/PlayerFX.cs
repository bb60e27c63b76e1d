/*
 * Drives two particle effects from the player's mode and state every frame: dust while running,
 * rolling, sliding, climbing up or stopped on a rope, and a pad-jump effect while pad jumping or
 * z-jumping. Start clones both prefabs as children of the player and turns emission off; Update
 * then switches each effect on or off through PlayDustFX and PlayPadJumpFX.
 */
using UnityEngine;

public class PlayerFX : MonoBehaviour
{
	public GameObject dustFX;
	public GameObject padJumpFX;

	private PlayerState _playerState;
	private GameObject _dustFX;
	private GameObject _padJumpFX;
	private ParticleSystem _dustParticle;
	private ParticleSystem _padJumpParticle;
	private float _defaultDustEmissionRate;


	#region UNITY_FUNCTIONS
	// ====================
	private void Awake()
	{
		_playerState = GetComponent<PlayerState>();
	}
	
	private void Start()
	{
		_dustFX = Instantiate(dustFX) as GameObject;
		_dustFX.transform.parent = transform;
		// Dust sits 0.9 units below the player's origin; the pad-jump effect sits at the origin.
		_dustFX.transform.localPosition = new Vector3(0, -0.9f, 0);

		_padJumpFX = Instantiate(padJumpFX) as GameObject;
		_padJumpFX.transform.parent = transform;
		_padJumpFX.transform.localPosition = Vector3.zero;

		_dustParticle = _dustFX.GetComponent<ParticleSystem>();
		_dustParticle.enableEmission = false;
		// The baseline rate is captured once, so sliding can double it and every other state
		// restores it.
		_defaultDustEmissionRate = _dustParticle.emissionRate;

		_padJumpParticle = _padJumpFX.GetComponent<ParticleSystem>();
		_padJumpParticle.enableEmission = false;
	}

	private void Update()
	{
		switch(_playerState.mode)
		{
		case PlayerState.CharacterMode.Horizontal :
			if(_playerState.state == PlayerState.CharacterState.Running ||
			   _playerState.state == PlayerState.CharacterState.Rolling ||
			   _playerState.state == PlayerState.CharacterState.Sliding)
			{
				PlayDustFX(true);
			}
			else
			{
				PlayDustFX(false);
			}
			
			if(_playerState.state == PlayerState.CharacterState.PadJumping)
			{
				PlayPadJumpFX(true);
			}
			else
			{
				PlayPadJumpFX(false);
			}
			break;
		// Vertical mode leaves the pad-jump effect as it was and ZJumping leaves the dust as it
		// was; modes not listed change neither.
		case PlayerState.CharacterMode.Vertical :
			if(_playerState.state == PlayerState.CharacterState.ClimbingUp ||
			   _playerState.state == PlayerState.CharacterState.StoppingOnTheRope)
			{
				PlayDustFX(true);
			}
			else
			{
				PlayDustFX(false);
			}
			break;
		case PlayerState.CharacterMode.ZJumping :
			if(_playerState.state == PlayerState.CharacterState.ZJumping )
			{
				PlayPadJumpFX(true);
			}
			else
			{
				PlayPadJumpFX(false);
			}
			break;
		}
	}
	#endregion


	#region CUSTOM_FUNCIONS
	// ====================
	private void PlayDustFX(bool play)
	{
		// Play and Stop run only when the state changes, so an effect that is already running is
		// not restarted every frame.
		_dustParticle.enableEmission = play;

		if(play == true && _dustParticle.isPlaying == false)
		{
			_dustParticle.Play();
		}
		else if(play == false && _dustParticle.isPlaying == true)
		{
			_dustParticle.Stop();
		}

		// E.g. a default rate of 10 becomes 20 while sliding and returns to 10 otherwise.
		if(_playerState.state == PlayerState.CharacterState.Sliding)
		{
			_dustParticle.emissionRate = _defaultDustEmissionRate * 2;
		}
		else
		{
			_dustParticle.emissionRate = _defaultDustEmissionRate;
		}
	}

	private void PlayPadJumpFX(bool play)
	{
		_padJumpParticle.enableEmission = play;
		
		if(play == true && _padJumpParticle.isPlaying == false)
		{
			_padJumpParticle.Play();
		}
		else if(play == false && _padJumpParticle.isPlaying == true)
		{
			_padJumpParticle.Stop();
		}
	}
	#endregion
}
