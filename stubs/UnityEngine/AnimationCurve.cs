// Stand-in for UnityEngine's AnimationCurve, Keyframe and WrapMode (plain C#, no engine): Hermite curves as Unity's.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unity's enum also has Clamp, equal to Once; it is missing here.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] _keys;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Copies in and out, as Unity's; kept sorted by time.
		public Keyframe[] keys
		{
			get { return (Keyframe[])_keys.Clone(); }
			set
			{
				_keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}

		public float Evaluate(float time)
		{
			int n = _keys.Length;
			if (n == 0)
				return 0f;
			Keyframe first = _keys[0], last = _keys[n - 1];
			if (n == 1)
				return first.value;
			float start = first.time, span = last.time - start;
			// There is no preWrapMode here: before the first key the value always clamps to it,
			// whereas Unity's curve can also loop or ping-pong there.
			if (time < start)
				return first.value;
			if (time > last.time)
			{
				if (postWrapMode == WrapMode.Loop && span > 0f)
					time = start + Mathf.Repeat(time - start, span);
				else if (postWrapMode == WrapMode.PingPong && span > 0f)
					time = start + Mathf.PingPong(time - start, span);
				else
					return last.value;
			}
			int i = 1;
			while (i < n - 1 && _keys[i].time < time)
				i++;
			Keyframe k0 = _keys[i - 1], k1 = _keys[i];
			float dt = k1.time - k0.time;
			if (dt <= 0f)
				return k1.value;
			if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
				return k0.value;	// stepped key
			float u = (time - k0.time) / dt, u2 = u * u, u3 = u2 * u;
			return (2f * u3 - 3f * u2 + 1f) * k0.value + (u3 - 2f * u2 + u) * dt * k0.outTangent
				+ (-2f * u3 + 3f * u2) * k1.value + (u3 - u2) * dt * k1.inTangent;
		}
	}
}
