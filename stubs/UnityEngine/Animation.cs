// Stand-in for UnityEngine's legacy Animation (plain C#, no engine): clips by name with play state over scaled time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1f;
		public WrapMode wrapMode;
		bool _enabled;
		float _t0, _from;	// local time _t0 at scaled time _from

		internal AnimationState(AnimationClip clip, WrapMode wrapMode)
		{
			this.clip = clip;
			this.wrapMode = wrapMode;
		}

		static float Now { get { return Time.time; } }
		bool Endless { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever; } }
		public float length { get { return clip.length; } }

		public float time
		{
			get { Settle(); return _enabled ? _t0 + Math.Max(0f, Now - _from) * speed : _t0; }
			set { _t0 = value; _from = Now; }
		}

		public bool enabled
		{
			get { Settle(); return _enabled; }
			set
			{
				if (value == enabled)
					return;
				if (value)
					_from = Now;
				else
					_t0 = time;
				_enabled = value;
			}
		}

		// A Once/Clamp state stops by itself at its end and rewinds, as in Unity.
		void Settle()
		{
			if (_enabled && !Endless && speed > 0f && _t0 + (Now - _from) * speed >= length)
			{
				_enabled = false;
				_t0 = 0f;
			}
		}

		internal bool Playing { get { return enabled; } }

		internal void Start(float at)
		{
			_enabled = true;
			_t0 = 0f;
			_from = at;
		}
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		List<AnimationClip> _clips = new List<AnimationClip>();
		List<string> _names = new List<string>();
		[NonSerialized] Dictionary<string, AnimationState> _states;

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (_states == null)
				{
					_states = new Dictionary<string, AnimationState>();
					for (int i = 0; i < _clips.Count; i++)
						_states[_names[i]] = new AnimationState(_clips[i], _clips[i].wrapMode != WrapMode.Default ? _clips[i].wrapMode : wrapMode);
				}
				return _states;
			}
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			_clips.Add(clip);
			_names.Add(newName);
			if (_states != null)
				_states[newName] = new AnimationState(clip, clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode);
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States.Values)
					if (s.Playing)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.Playing; }

		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
				return false;
			// As Unity: the others stop; a clip already playing goes on without rewinding.
			foreach (AnimationState s in States.Values)
				if (s != target)
				{
					s.enabled = false;
					s.time = 0f;
				}
			if (!target.Playing)
				target.Start(Time.time);
			return true;
		}

		// No blending here: the fade ends at once.
		public void CrossFade(string animation, float fadeLength = 0.3f)
		{
			Play(animation);
		}

		// PlayNow: the others stop and the state starts at once.
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState target = this[animation];
			if (target == null)
				return null;
			Stop();
			target.Start(Time.time);
			return target;
		}

		public void Stop()
		{
			foreach (AnimationState s in States.Values)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		// Poses are not computed here.
		public void Sample() { }
	}
}
