// Stand-in for UnityEngine's Transform (plain C#, no engine): local position/rotation/scale, world values composed from parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Has only part of Unity's Transform: no TransformDirection, InverseTransformDirection,
	/// matrices, sibling index, or Translate and Rotate that take a Space or turn about an axis.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal List<Transform> _children = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		// Becomes the GameObject's transform in place of old (AddComponent<RectTransform>).
		internal void TakeOver(Transform old)
		{
			_localPosition = old._localPosition;
			_localRotation = old._localRotation;
			_localScale = old._localScale;
			_parent = old._parent;
			if (_parent != null)
				_parent._children[_parent._children.IndexOf(old)] = this;
			_children = old._children;
			foreach (Transform child in _children)
				child._parent = this;
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			if (parent == _parent)
				return;
			for (Transform p = parent; p != null; p = p._parent)
				if (p == this)
					return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = parent;
			if (parent != null)
				parent._children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (wasActive != gameObject.activeInHierarchy)
				Loop.RefreshTree(gameObject);
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException here, whereas
			// Unity throws a UnityException saying the transform child is out of bounds.
			return _children[index];
		}

		// Finds a child by name, or a descendant by a path "A/B".
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t._children)
					if (child.gameObject._name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			_localRotation = _localRotation * Quaternion.Euler(eulerAngles);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Transform target, Vector3 worldUp)
		{
			LookAt(target.position, worldUp);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 p = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
			return _parent == null ? p : _parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 p = (_parent == null ? position : _parent.InverseTransformPoint(position)) - _localPosition;
			p = Quaternion.Inverse(_localRotation) * p;
			return new Vector3(Div(p.x, _localScale.x), Div(p.y, _localScale.y), Div(p.z, _localScale.z));
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}
	}
}
