// Stand-in for UnityEngine's Animator (plain C#, no engine): parameters and a current state, no controller.
// The state changes only through Play; a host-side script can mimic a controller's transitions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int _fullHash, _shortHash;
		internal float _normalizedTime, _length;

		public int nameHash { get { return _fullHash; } }
		public int fullPathHash { get { return _fullHash; } }
		public int shortNameHash { get { return _shortHash; } }
		public float normalizedTime { get { return _normalizedTime; } }
		public float length { get { return _length; } }

		public bool IsName(string name)
		{
			int h = Animator.StringToHash(name);
			return h == _fullHash || h == _shortHash;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] Dictionary<string, float> _params = new Dictionary<string, float>();
		[NonSerialized] string _state;	// full path, e.g. "Base Layer.Idle"; null before the first Play
		[NonSerialized] float _enteredAt;

		// Unity's hash: CRC-32 of the UTF-8 name.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}

		public void SetBool(string name, bool value) { _params[name] = value ? 1f : 0f; }
		public bool GetBool(string name) { float v; return _params.TryGetValue(name, out v) && v != 0f; }
		public void SetFloat(string name, float value) { _params[name] = value; }
		public float GetFloat(string name) { float v; return _params.TryGetValue(name, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { _params[name] = value; }
		public int GetInteger(string name) { return (int)GetFloat(name); }
		public void SetTrigger(string name) { _params[name] = 1f; }
		public void ResetTrigger(string name) { _params[name] = 0f; }

		// Enters a state of layer 0 ("Idle" or "Base Layer.Idle"); each state lasts one second.
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			_state = stateName.Contains(".") ? stateName : "Base Layer." + stateName;
			_enteredAt = Time.time - normalizedTime / Math.Max(speed, 1e-6f);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (_state == null)
				return new AnimatorStateInfo { _length = 1f };
			return new AnimatorStateInfo
			{
				_fullHash = StringToHash(_state),
				_shortHash = StringToHash(_state.Substring(_state.LastIndexOf('.') + 1)),
				_normalizedTime = (Time.time - _enteredAt) * speed,
				_length = 1f
			};
		}

		public bool IsInTransition(int layerIndex) { return false; }
	}
}
