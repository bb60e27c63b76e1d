// Stand-in for Unity's player loop (plain C#, no engine): object registry, life cycle, frame order, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class Loop
	{
		internal sealed class Invoke
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
			public float repeat;
			public bool dead;
		}

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<GameObject> PrefabObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Invoke> Invokes = new List<Invoke>();
		internal static readonly List<(Object obj, double time)> PendingDestroys = new List<(Object, double)>();
		internal static readonly Dictionary<string, (string name, int index, Action build)> Scenes =
			new Dictionary<string, (string, int, Action)>(StringComparer.OrdinalIgnoreCase);
		static readonly List<GameObject> _deferred = new List<GameObject>();
		internal static int PrefabDepth, DeferDepth, FrameCount;
		internal static double Now, RealNow;
		internal static string LoadedLevelName = "";
		static string _pendingLevel;

		static partial void PhysicsStep();
		static partial void AfterLateUpdate();

		internal static void Register(GameObject go)
		{
			if (PrefabDepth > 0)
			{
				go._prefab = true;
				PrefabObjects.Add(go);
				return;
			}
			Objects.Add(go);
			if (DeferDepth > 0)
			{
				go._pending = true;
				_deferred.Add(go);
			}
		}

		internal static void AddBehaviour(MonoBehaviour mb)
		{
			if (mb._gameObject._prefab)
				return;
			Behaviours.Add(mb);
			Refresh(mb);
		}

		// Holds back Awake/OnEnable while a scene is built or a copy is made.
		internal static void BeginDefer()
		{
			DeferDepth++;
		}

		internal static void EndDefer()
		{
			if (--DeferDepth > 0)
				return;
			GameObject[] list = _deferred.ToArray();
			_deferred.Clear();
			foreach (GameObject go in list)
				go._pending = false;
			foreach (GameObject go in list)
				if (!go._destroyed)
					foreach (Component c in go._components.ToArray())
						if (c is MonoBehaviour mb)
							Refresh(mb);
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object and enabled flag.
		internal static void Refresh(MonoBehaviour mb)
		{
			GameObject go = mb._gameObject;
			if (go._prefab || go._pending || mb._destroyed)
				return;
			bool active = go.activeInHierarchy;
			if (active && !mb._awoken)
			{
				mb._awoken = true;
				Call(mb, mb.messages.Awake);
				if (mb._destroyed)
					return;
				active = go.activeInHierarchy;
			}
			if (!active)
				mb.StopAllCoroutines();
			bool on = active && mb.enabled && mb._awoken;
			if (on == mb._on)
				return;
			mb._on = on;
			Call(mb, on ? mb.messages.OnEnable : mb.messages.OnDisable);
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour mb)
					Refresh(mb);
			foreach (Transform child in go._transform._children.ToArray())
				RefreshTree(child.gameObject);
		}

		internal static List<T> Live<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Objects)
				if (!go._destroyed && go.activeInHierarchy)
					foreach (Component c in go._components)
						if (c is T t)
							found.Add(t);
			return found;
		}

		// Calls the method on every behaviour of the object that has it; false when none had it.
		internal static bool Message(GameObject go, string method, object arg)
		{
			if (go == null || !go.activeInHierarchy)
				return false;
			bool any = false;
			foreach (Component c in go._components.ToArray())
				if (c is MonoBehaviour mb && !mb._destroyed)
				{
					MethodInfo m = Messages.Find(mb.GetType(), method, arg);
					if (m == null)
						continue;
					any = true;
					Call(mb, m, arg);
				}
			return any;
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object arg = null)
		{
			if (m == null)
				return;
			try
			{
				// Any message here that returns an IEnumerator, Update included, is run as a
				// coroutine. Unity only does this for some messages, such as Start, and reports an
				// error for an Update coroutine.
				object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
				if (r is IEnumerator routine)
					mb.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static void LogException(Exception e)
		{
			string stack = e.StackTrace ?? "";
			int cut = stack.IndexOf('\n');
			// Only the first line of the stack trace is kept, whereas Unity logs the full trace.
			Debug.Write("Error", "Exception: " + e.GetType().Name + ": " + e.Message + "\n" + (cut < 0 ? stack : stack.Substring(0, cut)).TrimEnd());
		}

		// One frame, in Unity's order.
		internal static void Frame()
		{
			FrameCount++;
			Input.Latch();
			MonoBehaviour[] all = Behaviours.ToArray();
			foreach (MonoBehaviour mb in all)
				if (mb._on && !mb._started)
				{
					mb._started = true;
					Call(mb, mb.messages.Start);
				}
			// FixedUpdate runs exactly once per frame, before one physics step, and time advances
			// by a fixed FrameStep. Unity instead runs FixedUpdate zero or more times per frame,
			// as fixed time steps fall due.
			foreach (MonoBehaviour mb in all)
				if (mb._on && mb._started)
					Call(mb, mb.messages.FixedUpdate);
			PhysicsStep();
			RunCoroutines(Coroutine.Wait.Fixed);
			foreach (MonoBehaviour mb in all)
				if (mb._on && mb._started)
					Call(mb, mb.messages.Update);
			RunCoroutines(Coroutine.Wait.Frame);
			RunInvokes();
			foreach (MonoBehaviour mb in all)
				if (mb._on && mb._started)
					Call(mb, mb.messages.LateUpdate);
			AfterLateUpdate();
			// OnGUI is called once per frame here. Unity calls it once for each GUI event, at
			// least once for layout and once for repaint.
			foreach (MonoBehaviour mb in all)
				if (mb._on && mb._started)
					Call(mb, mb.messages.OnGUI);
			RunCoroutines(Coroutine.Wait.EndOfFrame);
			RunDestroys();
			if (_pendingLevel != null)
				LoadNow();
			Objects.RemoveAll(go => go._destroyed);
			Behaviours.RemoveAll(mb => mb._destroyed);
			Input.EndFrame();
			Now += Host.FrameStep * Time.timeScale;
			RealNow += Host.FrameStep;
		}

		static void RunCoroutines(Coroutine.Wait phase)
		{
			foreach (Coroutine c in Coroutines.ToArray())
				if (c.Due(phase))
					c.Resume();
			Coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (Invoke i in Invokes.ToArray())
			{
				if (i.owner._destroyed)
				{
					i.dead = true;
					continue;
				}
				if (Now + 1e-5 < i.time)
					continue;
				if (i.repeat > 0f)
					i.time += i.repeat;
				else
					i.dead = true;
				MethodInfo m = Messages.Find(i.owner.GetType(), i.method, null, true);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				Call(i.owner, m);
			}
			Invokes.RemoveAll(i => i.dead);
		}

		static void RunDestroys()
		{
			if (PendingDestroys.Count == 0)
				return;
			var list = PendingDestroys.ToArray();
			PendingDestroys.Clear();
			foreach (var d in list)
				if (Now + 1e-5 >= d.time)
					DestroyNow(d.obj, true);
				else
					PendingDestroys.Add(d);
		}

		internal static void DestroyNow(Object obj, bool callbacks)
		{
			if (!obj)
				return;
			if (callbacks && (obj as GameObject ?? (obj as Component)?.gameObject)?._prefab == true)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (obj is GameObject go)
			{
				Transform parent = go._transform._parent;
				Kill(go, callbacks);
				if (parent != null)
					parent._children.Remove(go._transform);
			}
			else if (obj is Component c)
			{
				// A Transform is silently left in place here, whereas Unity logs an error telling
				// the caller to destroy the game object instead.
				if (c is Transform)
					return;
				KillComponent(c, callbacks);
				c._gameObject._components.Remove(c);
			}
			else
				obj._destroyed = true;
		}

		// As in Unity, the whole hierarchy gets OnDisable, then OnDestroy, before any of it is gone.
		static void Kill(GameObject go, bool callbacks)
		{
			if (go._destroyed)
				return;
			if (callbacks)
			{
				MonoBehaviour[] all = go.GetComponentsInChildren<MonoBehaviour>(true);
				foreach (MonoBehaviour mb in all)
					if (!mb._destroyed && mb._on)
					{
						mb._on = false;
						Call(mb, mb.messages.OnDisable);
					}
				foreach (MonoBehaviour mb in all)
					if (!mb._destroyed && mb._awoken)
						Call(mb, mb.messages.OnDestroy);
				callbacks = false;
			}
			foreach (Component c in go._components.ToArray())
				KillComponent(c, callbacks);
			foreach (Transform child in go._transform._children.ToArray())
				Kill(child.gameObject, callbacks);
			go._destroyed = true;
		}

		static void KillComponent(Component c, bool callbacks)
		{
			if (c._destroyed)
				return;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				if (callbacks && mb._on)
				{
					mb._on = false;
					Call(mb, mb.messages.OnDisable);
				}
				if (callbacks && mb._awoken)
					Call(mb, mb.messages.OnDestroy);
				mb._on = false;
			}
			c._destroyed = true;
		}

		internal static void LoadLevel(string name)
		{
			if (name != null && Scenes.ContainsKey(name))
				_pendingLevel = name;
			else
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void LoadLevel(int index)
		{
			foreach (var s in Scenes.Values)
				if (s.index == index)
				{
					_pendingLevel = s.name;
					return;
				}
			Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
		}

		// Destroys the scene's objects (not DontDestroyOnLoad ones), builds the next scene, then OnLevelWasLoaded.
		static void LoadNow()
		{
			var scene = Scenes[_pendingLevel];
			_pendingLevel = null;
			foreach (GameObject go in Objects.ToArray())
				if (!go._destroyed && go._transform._parent == null && !go._dontDestroy)
					DestroyNow(go, true);
			Objects.RemoveAll(go => go._destroyed);
			LoadedLevelName = scene.name;
			BeginDefer();
			try
			{
				scene.build?.Invoke();
			}
			finally
			{
				EndDefer();
			}
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (!mb._destroyed && mb._awoken && mb.gameObject.activeInHierarchy)
					Call(mb, mb.messages.OnLevelWasLoaded, scene.index);
		}

		internal static void Reset()
		{
			// As when the player quits: the scene's objects get OnDisable and OnDestroy, so static events let go of them.
			foreach (GameObject go in Objects.ToArray())
				Kill(go, true);
			foreach (GameObject go in PrefabObjects.ToArray())
				Kill(go, false);
			Objects.Clear();
			PrefabObjects.Clear();
			Behaviours.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			PendingDestroys.Clear();
			Scenes.Clear();
			_deferred.Clear();
			_pendingLevel = null;
			PrefabDepth = DeferDepth = FrameCount = 0;
			Now = RealNow = 0;
			LoadedLevelName = "";
		}
	}

	// The Unity messages a behaviour type has, found once per type (any access level, declared on the class or a base).
	internal sealed class Messages
	{
		public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy,
			OnLevelWasLoaded, OnDrawGizmos, OnDrawGizmosSelected;
		static readonly Dictionary<Type, Messages> _types = new Dictionary<Type, Messages>();
		static readonly Dictionary<(Type, string), MethodInfo[]> _named = new Dictionary<(Type, string), MethodInfo[]>();

		internal static Messages Of(Type t)
		{
			if (_types.TryGetValue(t, out Messages m))
				return m;
			m = new Messages();
			foreach (FieldInfo f in typeof(Messages).GetFields())
				f.SetValue(m, Find(t, f.Name, f.Name == "OnLevelWasLoaded" ? (object)0 : null, f.Name != "OnLevelWasLoaded"));
			return _types[t] = m;
		}

		// Methods of that name with at most one parameter, most derived first.
		static MethodInfo[] Named(Type t, string name)
		{
			if (_named.TryGetValue((t, name), out MethodInfo[] found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1)
						list.Add(m);
			return _named[(t, name)] = list.ToArray();
		}

		// The method to call with this argument: one taking it, else one taking nothing.
		internal static MethodInfo Find(Type t, string name, object arg, bool noParams = false)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Named(t, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
					none = none ?? m;
				else if (!noParams && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
					one = one ?? m;
			}
			return arg == null ? none ?? one : one ?? none;
		}
	}
}
