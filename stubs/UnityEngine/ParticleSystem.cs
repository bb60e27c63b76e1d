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
		[NonSerialized] bool _started;
		[NonSerialized] float _start = Time.time;
		[NonSerialized] bool _fresh = true;

		float Elapsed { get { return (Time.time - _start) * playbackSpeed; } }

		// The first look at a new system starts it when playOnAwake.
		void Wake()
		{
			if (!_fresh)
				return;
			_fresh = false;
			_started = playOnAwake;
		}

		public bool isPlaying { get { Wake(); return _started && (loop || Elapsed < duration); } }

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p.Wake();
				if (!p.isPlaying)
					p._start = Time.time;
				p._started = true;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem p in Family(withChildren))
			{
				p._fresh = false;
				p._started = false;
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
