// Stand-in for UnityEngine's audio types (plain C#, no engine): silent clips and sources that keep play state.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float _length = 1f;

		internal AudioClip() { }

		public float length { get { return _length; } }

		// A silent clip of the given length in seconds (what Resources.Load hands out for a sound file).
		internal static AudioClip Placeholder(string name, float length = 1f)
		{
			return new AudioClip { name = name, _length = length };
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return Placeholder(name, frequency > 0 ? (float)lengthSamples / frequency : 0f);
		}
	}

	// Play state is kept against Time.realtimeSinceStartup: sound ignores timeScale, as in Unity.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1f;
		public float minDistance = 1f, maxDistance = 500f;
		float _volume = 1f;
		[NonSerialized] bool _playing, _paused;
		[NonSerialized] float _start, _pausedAt;
		[NonSerialized] float _oneShotEnd = float.NegativeInfinity;

		static float Now { get { return Time.realtimeSinceStartup; } }

		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }

		float Elapsed { get { return (_paused ? _pausedAt : Now) - _start; } }
		float Duration(AudioClip c) { return pitch == 0f ? float.PositiveInfinity : c.length / Math.Abs(pitch); }

		public bool isPlaying
		{
			get
			{
				if (_paused)
					return false;
				return _playing && clip != null && (loop || Elapsed < Duration(clip)) || Now < _oneShotEnd;
			}
		}

		// Position in the clip, in seconds.
		public float time
		{
			get
			{
				if (!_playing || clip == null || clip.length <= 0f)
					return 0f;
				float t = Elapsed * Math.Abs(pitch);
				return loop ? t % clip.length : t < clip.length ? t : 0f;
			}
			set { _start = (_paused ? _pausedAt : Now) - (pitch == 0f ? 0f : value / Math.Abs(pitch)); }
		}

		public void Play()
		{
			_playing = true;
			_paused = false;
			_start = Now;
		}

		public void Stop()
		{
			_playing = _paused = false;
			_oneShotEnd = float.NegativeInfinity;
		}

		public void Pause()
		{
			if (_paused)
				return;
			_paused = true;
			_pausedAt = Now;
		}

		public void UnPause()
		{
			if (!_paused)
				return;
			_paused = false;
			_start += Now - _pausedAt;
			_oneShotEnd += Now - _pausedAt;
		}

		// Plays over whatever is playing; the source counts as playing until the clip ends.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip == null)
				return;
			float from = _paused ? _pausedAt : Now;
			_oneShotEnd = Math.Max(_oneShotEnd, from + Duration(clip));
		}
	}
}
