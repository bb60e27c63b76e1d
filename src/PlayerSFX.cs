/*
 * Plays the player's sound effects through the one AudioSource on this object, so each new clip
 * replaces whatever is playing. Public methods pick a clip and pitch and hand them to PlaySfx,
 * which does nothing while effects are disabled; that flag is read from AudioManager in Awake and
 * then follows its OnSFXStop event. Wall-slide and climb sounds start only when the source is
 * idle, and Fall and StopWhileClimbing stop the source only while their own clip is loaded.
 */
using UnityEngine;
using System.Collections;

public class PlayerSFX : MonoBehaviour
{
	private int _doubleJumpRndLimit = 2;
	public AudioClip footStep;
	
	public AudioClip jump;
	public AudioClip doubleJump;
	
	public AudioClip roll;
	
	public AudioClip slidingOnIce;

	public AudioClip jumpWhileClimbUpDown;
	public AudioClip climbUpDown;

	public AudioClip wallSlide;


	private PlayerState _playerState;
	private AudioSource _audioSource;
	private bool _enableSFX;

	private int _doubleJumpRnd;

	private float _volume;


	#region  UNITY_FUNCTION
	// ====================
	private void Awake()
	{
		_audioSource = gameObject.audio;
		_enableSFX = AudioManager.Instance.enableSFX;
		// Searches everything under the root, so PlayerState can sit on any object of the player.
		_playerState = transform.root.gameObject.GetComponentInChildren<PlayerState>();
	}
	
	// Unity's onEnable function
	void OnEnable()
	{
		AudioManager.OnSFXStop += SFXStop;
	}
	
	// Unity's onDisable function
	void OnDisable()
	{
		AudioManager.OnSFXStop -= SFXStop;
	}
	#endregion


	#region CUSTOM_FUNCTIONS
	// ====================
	public void Fall()
	{
		if(_audioSource.isPlaying == true && _audioSource.clip == wallSlide)
		{
			_audioSource.Stop();
		}
	}

	private void FootStepSFX()
	{
		if(_playerState.state == PlayerState.CharacterState.Running)
		{
			PlaySfx(footStep);
		}
	}

	public void JumpSFX()
	{
		// The float overload gives a pitch between 1 and 1.05.
		float pitch = Random.Range(1, 1.05f);
		PlaySfx(jump, pitch);
	}

	public void DoubleJumpSFX()
	{
		AudioClip clip;
		float pitch = 1;

		// Calls run in cycles of three: the first two play jump at pitch 1.5, and the third draws
		// 0 to 2, giving jump at 1.5 one time in three and doubleJump otherwise, then restarts the
		// count.
		if(_doubleJumpRnd < _doubleJumpRndLimit)
		{
			_doubleJumpRnd++;
			clip = jump;
			pitch = 1.5f;
		}
		else
		{
			int rnd = Random.Range(0, 3);
			
			if(rnd == 0)
			{
				pitch = 1.5f;
				clip = jump;
			}
			else
			{
				pitch = 1;
				clip = doubleJump;
			}
			_doubleJumpRnd = 0;
		}
		
		PlaySfx(clip, pitch);
	}


	public void RollSFX()
	{
		PlaySfx(roll);
	}

	public void WallJumpSFX()
	{
		PlaySfx(jump);
	}

	public void SlidingOnIceSFX()
	{
		PlaySfx(slidingOnIce);
	}

	public void WallSlide()
	{
		if(_audioSource.isPlaying == false)
		{
			PlaySfx(wallSlide, 1, 1, true);
			// Fades the looping clip from 0 to full volume over 0.5 s, replacing the volume of 1
			// set just before.
			StartCoroutine(FadeInOut(wallSlide, 0.0f, 1, 0.5f));
		}
	}

	public void JumpWhileClimbUpDown()
	{
		PlaySfx(jumpWhileClimbUpDown);
	}

	public void CLimbUpDown()
	{
		if(_audioSource.isPlaying == false)
		{
			PlaySfx(climbUpDown);
		}
	}

	public void StopWhileClimbing()
	{
		if(_audioSource.clip == climbUpDown && _audioSource.isPlaying == true)
		{
			_audioSource.Stop();
		}
	}
	
	private void PlaySfx(AudioClip sfx, float sfxPitch = 1, float vol = 1, bool looping = false)
	{
		if(_enableSFX == true)
		{
			_audioSource.clip = sfx;
			_audioSource.pitch = sfxPitch;
			_audioSource.volume = vol;
			_audioSource.loop = looping;
			_audioSource.Play();
		}
	}

	private void SFXStop(bool stopSFX)
	{
		// true turns effects off and false turns them on.
		_enableSFX = stopSFX? false : true;
	}

	private IEnumerator FadeInOut(AudioClip clip, float startVolume, float endVolume, float duration)
	{
		float _t = startVolume;
		
		// Stops early if another clip replaces the one being faded; with duration 0.5 at 60 fps,
		// _t gains about 0.033 per frame and reaches 1 after about 30 frames.
		while (clip == _audioSource.clip && _t < 1)
		{
			_t += Time.deltaTime * (1/duration);
			_volume = _t * endVolume;

			_audioSource.volume = _volume;
			
			yield return null;
		}
	}
	#endregion
}
