// Stand-in for DOTween's TweenSettingsExtensions (plain C#): chained settings on a tween.
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Unlike DOTween, which skips null or killed tweens, these setters write directly; a null
	/// tween throws.
	/// </summary>
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t._ease = ease;
			t._curve = null;
			return t;
		}

		public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
		{
			t._curve = animCurve;
			return t;
		}

		// loops -1 = forever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t._loops = loops;
			t._loopType = loopType;
			return t;
		}

		public static T From<T>(this T t) where T : Tweener
		{
			t.Swap();
			return t;
		}

		// true = runs on unscaled time.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t._unscaled = isIndependentUpdate;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			t._autoKill = autoKillOnCompletion;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t._onComplete = action;
			return t;
		}
	}
}
