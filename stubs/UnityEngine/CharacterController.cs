// Stand-in for UnityEngine's CharacterController (plain C#, no engine): a y-capsule box swept axis by axis.
using System;

namespace UnityEngine
{
	public class CharacterController : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
		public Vector3 center = Vector3.zero;
		[NonSerialized] bool _isGrounded;
		[NonSerialized] CollisionFlags _collisionFlags;

		public bool isGrounded { get { return _isGrounded; } }
		public CollisionFlags collisionFlags { get { return _collisionFlags; } }

		internal override Physics.Box WorldBox()
		{
			return MakeBox(center, CapsuleHalf(radius, height, transform.lossyScale));
		}

		// Moves until contact with solid colliders; slopes and steps are not climbed.
		public CollisionFlags Move(Vector3 motion)
		{
			int blocked;
			Vector3 moved = Physics.Sweep(this, null, motion, out blocked, null);
			transform.position = transform.position + moved;
			CollisionFlags flags = CollisionFlags.None;
			if ((blocked & Physics.Down) != 0)
				flags |= CollisionFlags.Below;
			if ((blocked & Physics.Up) != 0)
				flags |= CollisionFlags.Above;
			if ((blocked & ~(Physics.Down | Physics.Up)) != 0)
				flags |= CollisionFlags.Sides;
			_collisionFlags = flags;
			_isGrounded = (flags & CollisionFlags.Below) != 0;
			return flags;
		}
	}
}
