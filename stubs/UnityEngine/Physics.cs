// Stand-in for UnityEngine's Physics (plain C#, no engine): raycasts and sphere checks against collider boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// Sweep results: one bit per axis and side (x-, x+, y-, y+, z-, z+).
		internal const int Down = 4, Up = 8;
		const float Skin = 1e-4f;
		static readonly HashSet<long> _ignored = new HashSet<long>();

		internal struct Box
		{
			public Vector3 min, max;

			public Box(Vector3 min, Vector3 max)
			{
				this.min = min;
				this.max = max;
			}

			// Overlap on every axis but `skip` by more than `margin`.
			public bool Overlaps(Box o, float margin, int skip = -1)
			{
				for (int a = 0; a < 3; a++)
					if (a != skip && Math.Min(Get(max, a), Get(o.max, a)) - Math.Max(Get(min, a), Get(o.min, a)) <= margin)
						return false;
				return true;
			}
		}

		internal static float Get(Vector3 v, int a)
		{
			return a == 0 ? v.x : a == 1 ? v.y : v.z;
		}

		static Vector3 Add(Vector3 v, int a, float d)
		{
			if (a == 0) v.x += d; else if (a == 1) v.y += d; else v.z += d;
			return v;
		}

		internal static long Key(Collider a, Collider b)
		{
			long i = a.GetInstanceID(), j = b.GetInstanceID();
			return i < j ? (i << 32) ^ (uint)j : (j << 32) ^ (uint)i;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (ignore)
				_ignored.Add(Key(collider1, collider2));
			else
				_ignored.Remove(Key(collider1, collider2));
		}

		internal static bool Ignored(Collider a, Collider b)
		{
			return _ignored.Count > 0 && _ignored.Contains(Key(a, b));
		}

		// Enabled colliders on live objects.
		internal static List<Collider> Colliders()
		{
			return Loop.Live<Collider>().FindAll(c => c.enabled);
		}

		// Moves self's box by delta one axis at a time against solid colliders (not self's object or body,
		// not ignored), stopping at contact; colliders it already overlaps do not block.
		internal static Vector3 Sweep(Collider self, Rigidbody body, Vector3 delta, out int blocked, Action<Collider> touched)
		{
			blocked = 0;
			var solids = new List<KeyValuePair<Collider, Box>>();
			foreach (Collider c in Colliders())
				if (!c.isTrigger && c != self && c.gameObject != self.gameObject && !Ignored(self, c)
					&& (body == null || c.attachedRigidbody != body))
					solids.Add(new KeyValuePair<Collider, Box>(c, c.WorldBox()));
			Box box = self.WorldBox();
			Vector3 moved = Vector3.zero;
			for (int a = 0; a < 3; a++)
			{
				float d = Get(delta, a), allowed = Math.Abs(d);
				if (d == 0f)
					continue;
				Collider hit = null;
				foreach (var s in solids)
				{
					if (!box.Overlaps(s.Value, Skin, a))
						continue;
					float gap = d > 0f ? Get(s.Value.min, a) - Get(box.max, a) : Get(box.min, a) - Get(s.Value.max, a);
					if (gap < -Skin)
						continue;
					gap = Math.Max(gap, 0f);
					if (gap <= allowed && (hit == null || gap < allowed))
					{
						allowed = gap;
						hit = s.Key;
					}
				}
				if (hit != null)
				{
					blocked |= 1 << (a * 2 + (d > 0f ? 1 : 0));
					if (touched != null)
						touched(hit);
				}
				float m = d > 0f ? allowed : -allowed;
				box.min = Add(box.min, a, m);
				box.max = Add(box.max, a, m);
				moved = Add(moved, a, m);
			}
			return moved;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}

		// Slab method; triggers are hit, boxes holding the origin are not.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			// Every collider is tested as its axis-aligned WorldBox, so round or rotated shapes
			// are hit on box faces. hitInfo gets only the collider and an axis normal, leaving
			// point and distance at zero, while Unity fills them from the real shape.
			hitInfo = new RaycastHit();
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (len == 0f)
				return false;
			Vector3 dir = direction * (1f / len);
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Box b = c.WorldBox();
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = -1;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					float o = Get(origin, a), d = Get(dir, a), lo = Get(b.min, a), hi = Get(b.max, a);
					if (d == 0f)
					{
						if (o < lo || o > hi)
							far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = a; }
					far = Math.Min(far, t2);
				}
				if (near > far || near < 0f || near > best || axis < 0)
					continue;
				best = near;
				Vector3 n = Add(Vector3.zero, axis, Get(dir, axis) > 0f ? -1f : 1f);
				hitInfo = new RaycastHit { collider = c, normal = n };
			}
			return hitInfo.collider != null;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers)
		{
			// Distance is measured to the collider's axis-aligned box, not to its own shape as in
			// Unity.
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Box b = c.WorldBox();
				float d2 = 0f;
				for (int a = 0; a < 3; a++)
				{
					float p = Get(position, a), e = Math.Max(Get(b.min, a) - p, Math.Max(0f, p - Get(b.max, a)));
					d2 += e * e;
				}
				if (d2 <= radius * radius)
					return true;
			}
			return false;
		}
	}
}
