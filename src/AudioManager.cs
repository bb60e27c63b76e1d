/*
 * Plays every sound on its own AudioSource on a child of this manager. The music has one source,
 * reused by each PlayMusic; each PlaySFX makes a new source: a one-shot one is destroyed once its
 * clip has played (callers wait for it to turn null), a kept one loops until StopSFX. The saved
 * "MuteMusic" / "MuteSfx" (1 = muted) start the music paused and the SFX muted; a muted SFX still
 * plays, silently.
 * Pausing or resuming raises OnMusicStop / OnSFXStop (true = stopped).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum SoundType
{
	SFX,
	Music
}

public class AudioManager : UnitySingleton<AudioManager>
{
	public static event Action<bool> OnMusicStop;
	public static event Action<bool> OnSFXStop;

	private AudioSource _music;
	private List<AudioSource> _sfx = new List<AudioSource>();
	private bool _musicPaused;
	private bool _sfxMuted;

	public bool enableMusic { get { return PlayerPrefs.GetInt("MuteMusic", 0) != 1; } }
	public bool enableSFX { get { return PlayerPrefs.GetInt("MuteSfx", 0) != 1; } }

	// The music source is made on first use, as the first child (MainMenuMusic looks it up with
	// GetComponentInChildren when it sits on the same object).
	private AudioSource MusicSource
	{
		get
		{
			if (_music == null)
				_music = NewSource("Music");
			return _music;
		}
	}

	private void Awake()
	{
		_musicPaused = !enableMusic;
		_sfxMuted = !enableSFX;
	}

	public AudioSource PlaySFX(AudioClip clip, SoundType type = SoundType.SFX, float volume = 1f, float pitch = 1f, bool oneShot = true)
	{
		return Play(clip, null, volume, pitch, oneShot);
	}

	// Like PlaySFX, but the source follows target while it plays.
	public AudioSource PlaySFX3d(AudioClip clip, Transform target, float volume, bool oneShot)
	{
		return Play(clip, target, volume, 1f, oneShot);
	}

	public AudioSource PlayMusic(AudioClip clip, SoundType type, float volume, bool loop)
	{
		AudioSource s = MusicSource;
		s.clip = clip;
		s.volume = volume;
		s.pitch = 1f;
		s.loop = loop;
		s.Play();
		if (_musicPaused)
			s.Pause();
		return s;
	}

	public void StopSFX(AudioSource source)
	{
		if (source == null)
			return;
		source.Stop();
		_sfx.Remove(source);
		Destroy(source.gameObject);
	}

	// Fades over duration (real time): the music to target when music is true, else out to 0 and
	// stopped; the SFX playing now likewise by sfx.
	public void CrossFade(bool music, bool sfx, float duration, float target)
	{
		StartCoroutine(Fade(music, sfx, duration, target));
	}

	public void PauseMusic()
	{
		SetMusicPaused(true);
	}

	public void UnPauseMusic()
	{
		SetMusicPaused(false);
	}

	public void PauseSFX()
	{
		SetSfxMuted(true);
	}

	public void UnPauseSFX()
	{
		SetSfxMuted(false);
	}

	private void SetMusicPaused(bool pause)
	{
		if (_musicPaused == pause)
			return;
		_musicPaused = pause;
		if (pause)
			MusicSource.Pause();
		else
			MusicSource.UnPause();
		if (OnMusicStop != null)
			OnMusicStop(pause);
	}

	private void SetSfxMuted(bool mute)
	{
		if (_sfxMuted == mute)
			return;
		_sfxMuted = mute;
		foreach (AudioSource s in _sfx)
			s.mute = mute;
		if (OnSFXStop != null)
			OnSFXStop(mute);
	}

	private AudioSource Play(AudioClip clip, Transform target, float volume, float pitch, bool oneShot)
	{
		AudioSource s = NewSource("SFX");
		s.clip = clip;
		s.volume = volume;
		s.pitch = pitch;
		s.loop = !oneShot;
		s.mute = _sfxMuted;
		s.Play();
		_sfx.Add(s);
		StartCoroutine(Track(s, target, oneShot));
		return s;
	}

	private AudioSource NewSource(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		return go.AddComponent<AudioSource>();
	}

	// Keeps a 3d source on its target; ends a one-shot source when its clip has played.
	private IEnumerator Track(AudioSource s, Transform target, bool oneShot)
	{
		float end = Time.realtimeSinceStartup + (s.clip != null ? s.clip.length / s.pitch : 0f);
		while (s != null && (!oneShot || Time.realtimeSinceStartup < end))
		{
			if (target != null)
				s.transform.position = target.position;
			else if (!oneShot)
				yield break;
			yield return null;
		}
		StopSFX(s);
	}

	private IEnumerator Fade(bool music, bool sfx, float duration, float target)
	{
		AudioSource[] sources = _sfx.ToArray();
		float[] from = new float[sources.Length];
		for (int i = 0; i < sources.Length; i++)
			from[i] = sources[i].volume;
		float musicFrom = MusicSource.volume;
		float musicTo = music ? target : 0f;
		float sfxTo = sfx ? target : 0f;

		float t = 0f;
		while (t < 1f)
		{
			t = Mathf.Min(1f, t + Time.unscaledDeltaTime / duration);
			MusicSource.volume = Mathf.Lerp(musicFrom, musicTo, t);
			for (int i = 0; i < sources.Length; i++)
				if (sources[i] != null)
					sources[i].volume = Mathf.Lerp(from[i], sfxTo, t);
			yield return null;
		}
		if (!music)
			MusicSource.Stop();
	}
}
