// Stand-in for UnityEngine's Object (plain C#, no engine): identity, destroyed == null, Destroy, Instantiate, Find.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		[NonSerialized] internal string _name = "";
		[NonSerialized] internal bool _destroyed;
		[NonSerialized] readonly int _id = ++_nextId;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int GetInstanceID()
		{
			return _id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode()
		{
			return _id;
		}

		static bool Alive(Object o)
		{
			return (object)o != null && !o._destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			// Two distinct objects that are both destroyed compare equal here. Unity compares two
			// non-null references by instance id, so they stay unequal there. In both, a destroyed
			// object equals null.
			if ((object)a == (object)b)
				return true;
			return !Alive(a) && !Alive(b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj))
				Loop.PendingDestroys.Add((obj, Loop.Now + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject._dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Copier.Instantiate(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Copier.Instantiate(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Loop.Objects)
				if (!go._destroyed && go.activeInHierarchy)
					foreach (Component c in go._components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Loop.Live<T>().ToArray();
		}
	}
}
