// Stand-in for UnityEngine's GameObject (plain C#, no engine): components, activity, tags, layers, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> _components = new List<Component>();
		[NonSerialized] internal Transform _transform;
		[NonSerialized] internal bool _activeSelf = true, _prefab, _dontDestroy, _pending;
		[NonSerialized] string _tag = "Untagged";
		/// <summary>
		/// Any int is stored as the layer here, whereas Unity rejects a layer outside 0..31 with an
		/// error.
		/// </summary>
		public int layer;

		public GameObject(string name) : this(name, typeof(Transform))
		{
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, Type transformType)
		{
			_name = name;
			Loop.Register(this);
			AddComponent(transformType);
		}

		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
		}

		public string tag
		{
			get { return _tag; }
			// Any string is accepted as a tag here, while Unity throws when the tag is not defined
			// in the project.
			set { _tag = value ?? "Untagged"; }
		}

		public bool CompareTag(string tag)
		{
			// The tag is compared plainly here, even when it is undefined; Unity logs an error for
			// a tag that is not defined in the project.
			return _tag == tag;
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			_activeSelf = value;
			Loop.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			if (c is Transform t)
			{
				Transform old = _transform;
				_transform = t;
				if (old == null)
				{
					_components.Insert(0, t);
					return t;
				}
				t.TakeOver(old);
				_components[0] = t;
				old._destroyed = true;
				return t;
			}
			_components.Add(c);
			if (c is MonoBehaviour mb)
				Loop.AddBehaviour(mb);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in _components)
				if (c.GetType().Name == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in _components)
				if (c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(_transform, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			foreach (Component c in t.gameObject._components)
				if (c is T x)
					found.Add(x);
			foreach (Transform child in t._children)
				Collect(child, includeInactive, found);
		}

		// Unity 4 shortcuts.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Loop.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(_transform, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(Transform t, string methodName, object parameter)
		{
			bool any = Loop.Message(t.gameObject, methodName, parameter);
			foreach (Transform child in t._children.ToArray())
				any |= Broadcast(child, methodName, parameter);
			return any;
		}

		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			foreach (GameObject go in Loop.Objects)
			{
				if (go._destroyed || !go.activeInHierarchy)
					continue;
				if (slash < 0)
				{
					if (go._name == name)
						return go;
					continue;
				}
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				if (name[0] == '/' && go._transform._parent != null || go._name != (cut < 0 ? path : path.Substring(0, cut)))
					continue;
				Transform t = cut < 0 ? go._transform : go._transform.Find(path.Substring(cut + 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Loop.Objects)
				if (!go._destroyed && go._tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Loop.Objects)
				if (!go._destroyed && go._tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}
}
