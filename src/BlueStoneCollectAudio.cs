/*
 * Plays pickup sounds for blue stones and medallions, and raises the blue stone pitch when pickups
 * come quickly one after another. _pitchRate and _collectTime carry over between events, and
 * _defaultPitch keeps the starting rate taken in Awake.
 */
using UnityEngine;

public class BlueStoneCollectAudio : MonoBehaviour
{
	public AudioClip blueStoneCollect;
	public AudioClip medallionCollect;

	private float _collectTime;
	private float _defaultPitch;
	private float _pitchPlayhreshold = 0.6f;
	private float _triplePitchThreshold = 0.2f;
	private float _tripplePitchIncrease = 0.5f;
	private float _defaultPitchIncrease = 0.1f;
	private float _pitchRate = 1f;

	private void Awake()
	{
		_defaultPitch = _pitchRate;
	}

	private void OnEnable()
	{
		BlueStoneCollect.OnCollectedBlueStone += CollectBlueStone;
		MedallionCollect.OnCollectedMedallion += CollectMedallion;
	}

	private void OnDisable()
	{
		BlueStoneCollect.OnCollectedBlueStone -= CollectBlueStone;
		MedallionCollect.OnCollectedMedallion -= CollectMedallion;
	}

	private void CollectBlueStone(bool collectTripple)
	{
		if (!collectTripple)
		{
			PlayStepIncrementalFX(false);
		}
		else
		{
			PlayStepIncrementalFX(true);
		}
	}

	private void CollectMedallion()
	{
		AudioManager.Instance.PlaySFX(medallionCollect, SoundType.SFX, 1f, 1f, true);
	}

	/// <summary>
	/// Within 0.6 s of the last pickup, a single pickup adds 0.1, so three quick ones play at 1.0,
	/// 1.1 and 1.2. After a gap of 0.6 s or more the rate goes back to 1.0. A triple pickup plays,
	/// then adds 0.5 for the next sound. If the next triple comes between 0.2 and 0.6 s later, the
	/// rate resets first. If it comes under 0.2 s later, it keeps the raised rate.
	/// </summary>
	private void PlayStepIncrementalFX(bool trippleCollect)
	{
		if (_collectTime > Time.time - _pitchPlayhreshold)
		{
			if (!trippleCollect)
			{
				_pitchRate += _defaultPitchIncrease;
			}
			else if (trippleCollect && _collectTime < Time.time - _triplePitchThreshold)
			{				
				_pitchRate = _defaultPitch;
			}
		}
		else
		{
			_pitchRate = _defaultPitch;
		}

		AudioManager.Instance.PlaySFX(blueStoneCollect, SoundType.SFX, 1f, _pitchRate, true);
		// The time is stamped after playing, so the next call measures its gap from this pickup.
		_collectTime = Time.time;

		if (trippleCollect)
		{
			_pitchRate += _tripplePitchIncrease;
		}
	}
}
