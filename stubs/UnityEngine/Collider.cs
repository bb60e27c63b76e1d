// Stand-in for UnityEngine's Collider (plain C#, no engine): an axis-aligned box in world space, rotation ignored.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		[NonSerialized] PhysicMaterial _material;

		// Unity hands each collider its own material instance on first access.
		public PhysicMaterial material
		{
			get { return _material ?? (_material = new PhysicMaterial()); }
			set { _material = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Physics.Box b = WorldBox();
				return new Bounds((b.min + b.max) * 0.5f, b.max - b.min);
			}
		}

		internal virtual Physics.Box WorldBox()
		{
			return MakeBox(Vector3.zero, Vector3.zero);
		}

		// Box around the transform's position plus the scaled center offset, with world half extents.
		internal Physics.Box MakeBox(Vector3 center, Vector3 half)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
			return new Physics.Box(c - half, c + half);
		}

		internal static Vector3 AbsScale(Vector3 v, Vector3 s)
		{
			return new Vector3(Math.Abs(v.x * s.x), Math.Abs(v.y * s.y), Math.Abs(v.z * s.z));
		}

		// Upright capsule extents: radius scaled by the larger of the x and z scales, height along y.
		internal static Vector3 CapsuleHalf(float radius, float height, Vector3 s)
		{
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			return new Vector3(r, Math.Max(height * 0.5f * Math.Abs(s.y), r), r);
		}
	}
}
