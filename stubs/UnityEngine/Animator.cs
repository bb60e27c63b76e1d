// Stand-in for UnityEngine's Animator (plain C#, no engine): parameters and a current state, no controller.
// The state changes only through Play; a host-side script can mimic a controller's transitions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal int _fullHash, _shortHash;

		public int nameHash { get { return _fullHash; } }

		public bool IsName(string name)
		{
			int h = Animator.StringToHash(name);
			return h == _fullHash || h == _shortHash;
		}
	}

	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, float> _params = new Dictionary<string, float>();
		[NonSerialized] string _state;	// full path, e.g. "Base Layer.Idle"; null before the first Play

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

		// Enters a state of layer 0 ("Idle" or "Base Layer.Idle").
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			_state = stateName.Contains(".") ? stateName : "Base Layer." + stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (_state == null)
				return new AnimatorStateInfo();
			return new AnimatorStateInfo
			{
				_fullHash = StringToHash(_state),
				_shortHash = StringToHash(_state.Substring(_state.LastIndexOf('.') + 1))
			};
		}

		public bool IsInTransition(int layerIndex) { return false; }
	}
}
