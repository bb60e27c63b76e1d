// Stand-in for UnityEngine's Rigidbody (plain C#, no engine): gravity, drag and velocity, stepped once a frame.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public bool isKinematic;
		[NonSerialized] public Vector3 velocity;
		[NonSerialized] bool _sleeping;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			_sleeping = false;
			float m = mass > 0f ? mass : 1f;
			velocity += force * (1f / m);
		}

		public void Sleep()
		{
			_sleeping = true;
			velocity = Vector3.zero;
		}

		public void WakeUp()
		{
			_sleeping = false;
		}

		// One step: integrate, then move the body's own solid collider against the others, stopping on contact.
		internal void Step(float dt, Action<Collider, Collider> touched)
		{
			if (isKinematic || _sleeping || dt <= 0f)
				return;
			velocity += Physics.gravity * dt;
			if (drag > 0f)
				velocity *= Math.Max(0f, 1f - drag * dt);
			Collider own = null;
			foreach (Collider c in GetComponents<Collider>())
				if (c.enabled && !c.isTrigger) { own = c; break; }
			if (own == null)
			{
				transform.position = transform.position + velocity * dt;
				return;
			}
			int blocked;
			Vector3 moved = Physics.Sweep(own, this, velocity * dt, out blocked, c => touched(own, c));
			transform.position = transform.position + moved;
			if ((blocked & 3) != 0) velocity.x = 0f;
			if ((blocked & 12) != 0) velocity.y = 0f;
			if ((blocked & 48) != 0) velocity.z = 0f;
			// Resting on ground: dynamic friction slows the horizontal motion.
			float mu = own.material.dynamicFriction, h = (float)Math.Sqrt(velocity.x * velocity.x + velocity.z * velocity.z);
			if ((blocked & Physics.Down) != 0 && mu > 0f && h > 0f)
			{
				float k = Math.Max(0f, h - mu * -Physics.gravity.y * dt) / h;
				velocity.x *= k;
				velocity.z *= k;
			}
		}
	}
}
