// Stand-in for DOTween's shortcut extensions (plain C#): tweens from the current value to the target.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// The snapping argument is ignored in this stub, and in DOMoveX, DOMoveY, DOLocalMove and
		/// DOLocalMoveY as well. DOTween instead rounds the tweened values to whole numbers when
		/// snapping is true.
		/// </summary>
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, target.position, endValue, duration, v => target.position = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			Vector3 p = target.position;
			return To(target, p, new Vector3(endValue, p.y, p.z), duration, v => { Vector3 q = target.position; q.x = v.x; target.position = q; });
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			Vector3 p = target.position;
			return To(target, p, new Vector3(p.x, endValue, p.z), duration, v => { Vector3 q = target.position; q.y = v.y; target.position = q; });
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(target, target.localPosition, endValue, duration, v => target.localPosition = v);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			Vector3 p = target.localPosition;
			return To(target, p, new Vector3(p.x, endValue, p.z), duration, v => { Vector3 q = target.localPosition; q.y = v.y; target.localPosition = q; });
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return To(target, target.localScale, new Vector3(endValue, endValue, endValue), duration, v => target.localScale = v);
		}

		// Each euler axis takes the short way round (DOTween's RotateMode.Fast).
		public static TweenerCore<Vector3, Vector3, VectorOptions> DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = target.eulerAngles;
			endValue = from + new Vector3(Wrap(endValue.x - from.x), Wrap(endValue.y - from.y), Wrap(endValue.z - from.z));
			return To(target, from, endValue, duration, v => target.eulerAngles = v);
		}

		// Swings to punch and back, elasticity scaling the backswings, fading out to the start rotation.
		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return new TweenerCore<Vector3, Vector3, VectorOptions>(target, target.localEulerAngles, punch, duration, (a, p, e) =>
			{
				float s = MathF.Sin(e * vibrato * MathF.PI);
				return a + p * ((s < 0 ? s * elasticity : s) * (1 - e));
			}, v => target.localEulerAngles = v).SetEase(Ease.Linear);
		}

		// Random swings up to strength degrees on each axis, fading out to the start rotation.
		public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
		{
			// The randomness argument is ignored in this stub, unlike DOTween, which uses it to
			// vary the direction of each shake.
			int n = Math.Max(2, (int)(vibrato * duration));
			var points = new Vector3[n + 1];
			for (int i = 1; i < n; i++)
			{
				float k = strength * (1 - (float)i / n);
				points[i] = new Vector3(UnityEngine.Random.Range(-k, k), UnityEngine.Random.Range(-k, k), UnityEngine.Random.Range(-k, k));
			}
			return new TweenerCore<Vector3, Vector3, VectorOptions>(target, target.localEulerAngles, Vector3.zero, duration, (a, b, e) =>
			{
				float f = Math.Clamp(e, 0, 1) * n;
				int i = Math.Min((int)f, n - 1);
				return a + points[i] + (points[i + 1] - points[i]) * (f - i);
			}, v => target.localEulerAngles = v).SetEase(Ease.Linear);
		}

		public static int DOPause(this Component target) { return DOTweenComponent.SetPaused(target, true); }

		public static int DOPlay(this Component target) { return DOTweenComponent.SetPaused(target, false); }

		public static int DOKill(this Component target) { return DOTweenComponent.Kill(target); }

		static TweenerCore<Vector3, Vector3, VectorOptions> To(UnityEngine.Object target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
		{
			return new TweenerCore<Vector3, Vector3, VectorOptions>(target, from, to, duration, (a, b, e) => a + (b - a) * e, set);
		}

		static float Wrap(float delta)
		{
			delta %= 360;
			return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
		}
	}

	public static class ShortcutExtensions46
	{
		public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return new TweenerCore<float, float, FloatOptions>(target, target.alpha, endValue, duration, (a, b, e) => a + (b - a) * e, v => target.alpha = v);
		}

		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
		{
			return Fade(target, endValue, duration);
		}

		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
		{
			return Fade(target, endValue, duration);
		}

		// Only alpha moves; the colour channels stay as they are at each step.
		static TweenerCore<Color, Color, ColorOptions> Fade(Graphic target, float endValue, float duration)
		{
			Color to = target.color;
			to.a = endValue;
			return new TweenerCore<Color, Color, ColorOptions>(target, target.color, to, duration, (a, b, e) => { a.a += (b.a - a.a) * e; return a; },
				v => { Color c = target.color; c.a = v.a; target.color = c; });
		}
	}
}
