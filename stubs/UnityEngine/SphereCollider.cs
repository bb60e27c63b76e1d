// Stand-in for UnityEngine's SphereCollider (plain C#, no engine): the box around the scaled sphere.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Physics.Box WorldBox()
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return MakeBox(center, new Vector3(r, r, r));
		}
	}
}
