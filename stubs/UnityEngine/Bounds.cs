// Stand-in for UnityEngine's Bounds and Ray (plain C#, no engine): axis-aligned box and half-line.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }

		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}

		public bool Intersects(Bounds o)
		{
			Vector3 a = min, b = max, c = o.min, d = o.max;
			return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
		}

		public void Encapsulate(Vector3 p)
		{
			Vector3 lo = Vector3.Min(min, p), hi = Vector3.Max(max, p);
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}

		// Slab test: distance along the ray to the box (0 when the origin is inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f, far = float.PositiveInfinity;
			Vector3 lo = min, hi = max;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-8f)
				{
					if (o < lo[i] || o > hi[i])
						return false;
					continue;
				}
				float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
					return false;
			}
			distance = near;
			return true;
		}

		public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
	}

	public struct Ray
	{
		Vector3 _direction;
		public Vector3 origin;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }

		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }

		public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
	}
}
