// Stand-in for UnityEngine's ParticleSystem (plain C#, no engine): emission settings and play state, no particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Unity's defaults: 5 s long, looping, playing from creation (playOnAwake). A system that does not
	// loop stops playing `duration` seconds (scaled time, times playbackSpeed) after Play.
	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public int maxParticles = 1000;
		public float playbackSpeed = 1f;
		public Color startColor = Color.white;
		[NonSerialized] bool _started, _paused;
		[NonSerialized] float _start = Time.time, _pausedAt;
		[NonSerialized] bool _fresh = true;

		float Elapsed { get { return ((_paused ? _pausedAt : Time.time) - _start) * playbackSpeed; } }

		// The first look at a new system starts it when playOnAwake.
		void Wake()
		{
			if (!_fresh)
				return;
			_fresh = false;
			_started = playOnAwake;
		}

		public bool isPlaying { get { Wake(); return _started && !_paused && (loop || Elapsed < duration); } }
		public bool isPaused { get { Wake(); return _started && _paused; } }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		public float time { get { Wake(); return !_started ? 0f : loop ? Elapsed % duration : Math.Min(Elapsed, duration); } }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p.Wake();
				if (p._started && p._paused)
					p._start += Time.time - p._pausedAt;
				else if (!p.isPlaying)
					p._start = Time.time;
				p._started = true;
				p._paused = false;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p._fresh = false;
				p._started = p._paused = false;
			}
		}

		public void Pause(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
				if (p.isPlaying)
				{
					p._paused = true;
					p._pausedAt = Time.time;
				}
		}

		// No particles are kept, so there is nothing to clear.
		public void Clear(bool withChildren = true) { }

		List<ParticleSystem> Family(bool withChildren)
		{
			List<ParticleSystem> all = new List<ParticleSystem> { this };
			if (withChildren)
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>())
					if (p != this)
						all.Add(p);
			return all;
		}
	}
}
