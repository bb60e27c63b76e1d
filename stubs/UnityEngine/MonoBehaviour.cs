// Stand-in for UnityEngine's Behaviour and MonoBehaviour (plain C#, no engine): enabled, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour mb)
					Loop.Refresh(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _awoken, _on, _started;
		[NonSerialized] internal List<Coroutine> _coroutines = new List<Coroutine>();
		[NonSerialized] Messages _messages;

		internal Messages messages { get { return _messages ?? (_messages = Messages.Of(GetType())); } }

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Start(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object r = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return r is IEnumerator e ? Start(e, methodName) : null;
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy || _destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			_coroutines.Add(c);
			Loop.Coroutines.Add(c);
			c.Resume();
			return c;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c._method == methodName)
					c.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c._root == routine)
					c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToArray())
				c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			Loop.Invokes.Add(new Loop.Invoke { owner = this, method = methodName, time = Loop.Now + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Loop.Invokes.Add(new Loop.Invoke { owner = this, method = methodName, time = Loop.Now + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Loop.Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// A running coroutine: a stack of enumerators (nested IEnumerator yields) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Other, Done }

		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _root;
		internal readonly string _method;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		internal Wait _wait;
		internal int _frame;
		internal double _until;
		List<Coroutine> _waiters;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			_owner = owner;
			_root = routine;
			_method = method;
			_stack.Push(routine);
		}

		internal bool done { get { return _wait == Wait.Done; } }

		// Whether it is due in the given phase of this frame (Frame covers null and WaitForSeconds).
		internal bool Due(Wait phase)
		{
			switch (_wait)
			{
				case Wait.Frame: return phase == Wait.Frame && _frame < Time.frameCount;
				case Wait.Seconds: return phase == Wait.Frame && _frame < Time.frameCount && Loop.Now + 1e-5 >= _until;
				case Wait.Fixed: return phase == Wait.Fixed && _frame < Time.frameCount;
				case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
			}
			return false;
		}

		// Runs to the next yield.
		internal void Resume()
		{
			while (_wait != Wait.Done)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Loop.LogException(e);
					Stop();
					return;
				}
				if (_wait == Wait.Done)
					return;
				if (!more)
				{
					_stack.Pop();
					if (_stack.Count == 0)
					{
						Finish();
						return;
					}
					continue;
				}
				object y = top.Current;
				_frame = Time.frameCount;
				if (y is IEnumerator nested)
				{
					_stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.done)
						continue;
					_wait = Wait.Other;
					(other._waiters ?? (other._waiters = new List<Coroutine>())).Add(this);
					return;
				}
				if (y is WaitForSeconds s)
				{
					_wait = Wait.Seconds;
					_until = Loop.Now + s._seconds;
				}
				else
					_wait = y is WaitForFixedUpdate ? Wait.Fixed : y is WaitForEndOfFrame ? Wait.EndOfFrame : Wait.Frame;
				return;
			}
		}

		internal void Stop()
		{
			if (_wait == Wait.Done)
				return;
			_wait = Wait.Done;
			_owner._coroutines.Remove(this);
			_waiters = null;
		}

		void Finish()
		{
			List<Coroutine> waiters = _waiters;
			Stop();
			if (waiters != null)
				foreach (Coroutine w in waiters)
					if (w._wait == Wait.Other)
					{
						w._wait = Wait.Frame;
						w.Resume();
					}
		}
	}
}
