// Stand-in for Unity's Instantiate (plain C#, no engine): deep copy of a hierarchy with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Copier
	{
		static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
		static readonly Assembly _stubs = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)New(original.GetType());
				CopyFields(original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Loop.BeginDefer();
			try
			{
				GameObject root = CopyTree(source, null, map);
				root._name = source._name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component)
						CopyFields(pair.Key, pair.Value, map, 0);
				if (position.HasValue)
				{
					root._transform.position = position.Value;
					root._transform.rotation = rotation.Value;
				}
				return (Object)map[original];
			}
			finally
			{
				Loop.EndDefer();
			}
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source._name, source._transform.GetType());
			go.tag = source.tag;
			go.layer = source.layer;
			go._activeSelf = source._activeSelf;
			map[source] = go;
			map[source._transform] = go._transform;
			if (parent != null)
			{
				go._transform._parent = parent;
				parent._children.Add(go._transform);
			}
			foreach (Component c in source._components)
			{
				if (c is Transform)
					continue;
				Component copy = (Component)New(c.GetType());
				copy._gameObject = go;
				go._components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour mb)
					Loop.AddBehaviour(mb);
			}
			foreach (Transform child in source._transform._children)
				CopyTree(child.gameObject, go._transform, map);
			return go;
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// Stub classes: every field but [NonSerialized] and delegates; game classes: public and [SerializeField] ones.
		static List<FieldInfo> Fields(Type type)
		{
			if (_fields.TryGetValue(type, out List<FieldInfo> list))
				return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				bool game = t.Assembly != _stubs;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
						&& (!game || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
						list.Add(f);
			}
			return _fields[type] = list;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
				if (Copy(f.GetValue(source), f.DeclaringType.Assembly != _stubs, map, depth, out object value))
					f.SetValue(target, value);
		}

		// The copy of one value; false when a game field of that type is not serialized (left as constructed).
		static bool Copy(object value, bool game, Dictionary<object, object> map, int depth, out object copy)
		{
			copy = value;
			// A null field of a game [Serializable] class stays null here, whereas Unity's
			// serializer fills it with a new instance on copy.
			if (value == null || value is string)
				return true;
			if (value is Object o)
			{
				if (map.TryGetValue(o, out object mapped))
					copy = mapped;
				return true;
			}
			Type t = value.GetType();
			if (t.IsValueType)
				return true;
			if (value is Array array)
			{
				Array a = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < a.Length; i++)
					if (Copy(array.GetValue(i), game, map, depth, out object item))
						a.SetValue(item, i);
				copy = a;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				// A game list whose elements are not serializable is still copied here, keeping
				// the original elements, where Unity skips such a field.
				foreach (object x in (IList)value)
					list.Add(Copy(x, game, map, depth, out object item) ? item : x);
				copy = list;
				return true;
			}
			if (value is Delegate)
				return false;
			if (!game && value is IDictionary dict)
			{
				IDictionary d = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict)
					d[e.Key] = Copy(e.Value, game, map, depth, out object item) ? item : e.Value;
				copy = d;
				return true;
			}
			if (depth < 7 && t.Assembly != typeof(object).Assembly && (t.Assembly == _stubs || t.IsSerializable))
			{
				copy = New(t);
				CopyFields(value, copy, map, depth + 1);
				return true;
			}
			return !game;
		}
	}
}
