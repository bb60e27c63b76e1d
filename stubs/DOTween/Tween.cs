// Stand-in for DOTween's tween core (plain C#): real tweens, stepped once a frame by a hidden updater.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InQuad, OutQuad, InCubic, OutCubic, InQuart, OutQuart, OutQuint, InCirc, OutCirc, InOutSine, OutBack, OutElastic }
	public enum LoopType { Restart, Yoyo }

	public abstract class Tween
	{
		internal UnityEngine.Object _target;
		internal float _duration, _time;
		internal int _loops = 1;
		internal LoopType _loopType;
		internal Ease _ease = Ease.OutQuad; // DOTween's default ease
		internal AnimationCurve _curve;
		internal bool _unscaled, _autoKill = true, _paused, _complete;
		internal TweenCallback _onComplete;

		// Sets the target to the eased position e (0 = start, 1 = end).
		internal abstract void Goto(float e);
		internal abstract void Swap();

		internal void Step(float dt)
		{
			_time += dt;
			int n = Math.Max(_loops, 1);
			int loop = _duration > 0 ? (int)(_time / _duration) : n;
			bool done = _loops >= 0 && loop >= n;
			if (done) loop = n - 1;
			float t = done || _duration <= 0 ? 1 : _time / _duration - loop;
			float e = Evaluate(_loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
			Goto(e);
			if (done)
			{
				_complete = true;
				_onComplete?.Invoke();
			}
		}

		float Evaluate(float t)
		{
			if (_curve != null) return _curve.Evaluate(t);
			float u = 1 - t;
			switch (_ease)
			{
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1 - u * u * u;
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: return 1 - u * u * u * u;
				case Ease.OutQuint: return 1 - u * u * u * u * u;
				case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
				case Ease.OutCirc: return MathF.Sqrt(1 - u * u);
				case Ease.InOutSine: return (1 - MathF.Cos(MathF.PI * t)) / 2;
				case Ease.OutBack: return 1 - 2.70158f * u * u * u + 1.70158f * u * u;
				case Ease.OutElastic:
					return t <= 0 ? 0 : t >= 1 ? 1 : MathF.Pow(2, -10 * t) * MathF.Sin((10 * t - 0.75f) * 2 * MathF.PI / 3) + 1;
				default: return 1 - u * u; // OutQuad
			}
		}
	}

	public abstract class Tweener : Tween {}

	// The hidden "[DOTween]" object whose Update advances every live tween.
	internal class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent _instance;
		static readonly List<Tween> _tweens = new List<Tween>();

		internal static void Add(Tween tween)
		{
			if (_instance == null)
			{
				_tweens.Clear();
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<DOTweenComponent>();
			}
			_tweens.Add(tween);
		}

		internal static int SetPaused(Component target, bool paused)
		{
			int count = 0;
			foreach (var t in _tweens)
			{
				if (On(t, target))
				{
					t._paused = paused;
					count++;
				}
			}
			return count;
		}

		internal static int Kill(Component target)
		{
			return _tweens.RemoveAll(t => On(t, target));
		}

		// A tween of the component, its transform or its object.
		static bool On(Tween t, Component target)
		{
			return t._target == target || t._target == target.transform || t._target == target.gameObject;
		}

		void Update()
		{
			foreach (var t in _tweens.ToArray())
			{
				if (t._target != null && !t._paused && !t._complete) t.Step(t._unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
			}
			_tweens.RemoveAll(t => t._target == null || t._complete && t._autoKill);
		}
	}
}

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		T1 _from, _to;
		readonly Func<T1, T1, float, T1> _lerp;
		readonly Action<T1> _set;

		internal TweenerCore(UnityEngine.Object target, T1 from, T1 to, float duration, Func<T1, T1, float, T1> lerp, Action<T1> set)
		{
			_target = target;
			// The start value is fixed when the shortcut is called. DOTween instead reads a
			// tween's start value when the tween starts playing, so a target moved before the
			// first update is pulled back here.
			_from = from;
			_to = to;
			_duration = duration;
			_lerp = lerp;
			_set = set;
			DOTweenComponent.Add(this);
		}

		internal override void Goto(float e) { _set(_lerp(_from, _to, e)); }

		// From(): jump to the end value now and tween back to the start value.
		internal override void Swap()
		{
			(_from, _to) = (_to, _from);
			_set(_from);
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions {}
	public struct FloatOptions {}
	public struct ColorOptions {}
}
