// Stand-in for Unity's physics and culling passes (plain C#, no engine): the Loop hooks after FixedUpdate and LateUpdate.
using System.Collections.Generic;

namespace UnityEngine
{
	internal static partial class Loop
	{
		struct Pair
		{
			public Collider a, b;
		}

		static Dictionary<long, Pair> _triggers = new Dictionary<long, Pair>();
		static Dictionary<long, Pair> _contacts = new Dictionary<long, Pair>();
		static HashSet<Renderer> _visible = new HashSet<Renderer>();

		// Rigidbodies move (OnCollisionEnter on new contact), then trigger pairs get Enter/Stay/Exit.
		static partial void PhysicsStep()
		{
			var contacts = new Dictionary<long, Pair>();
			var fresh = new List<Pair>();
			foreach (Rigidbody body in Live<Rigidbody>())
				body.Step(Time.deltaTime, (own, other) =>
				{
					long key = Physics.Key(own, other);
					var p = new Pair { a = own, b = other };
					if (!contacts.ContainsKey(key) && !_contacts.ContainsKey(key))
						fresh.Add(p);
					contacts[key] = p;
				});
			_contacts = contacts;
			foreach (Pair p in fresh)
			{
				Message(p.a.gameObject, "OnCollisionEnter", new Collision());
				Message(p.b.gameObject, "OnCollisionEnter", new Collision());
			}

			// Unity reports trigger pairs only when one side has a Rigidbody or is a CharacterController.
			List<Collider> all = Physics.Colliders();
			var live = new HashSet<Collider>(Live<Collider>());
			var boxes = new Physics.Box[all.Count];
			for (int i = 0; i < all.Count; i++)
				boxes[i] = all[i].WorldBox();
			var now = new Dictionary<long, Pair>();
			for (int i = 0; i < all.Count; i++)
			{
				Collider m = all[i];
				if (!(m is CharacterController) && m.attachedRigidbody == null)
					continue;
				for (int j = 0; j < all.Count; j++)
				{
					Collider c = all[j];
					if (i == j || (!m.isTrigger && !c.isTrigger) || m.gameObject == c.gameObject
						|| !boxes[i].Overlaps(boxes[j], 0f) || Physics.Ignored(m, c))
						continue;
					now[Physics.Key(m, c)] = new Pair { a = m, b = c };
				}
			}
			var last = _triggers;
			_triggers = now;
			foreach (var kv in now)
				Trigger(kv.Value, last.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter", live);
			foreach (var kv in last)
				if (!now.ContainsKey(kv.Key))
					Trigger(kv.Value, "OnTriggerExit", live);
		}

		static void Trigger(Pair p, string message, HashSet<Collider> live)
		{
			if (live.Contains(p.a) && p.b != null)
				Message(p.a.gameObject, message, p.b);
			if (live.Contains(p.b) && p.a != null)
				Message(p.b.gameObject, message, p.a);
		}

		// A renderer is visible while enabled with its position inside the main camera's view.
		static partial void AfterLateUpdate()
		{
			Camera cam = Camera.main;
			var now = new HashSet<Renderer>();
			foreach (Renderer r in Live<Renderer>())
			{
				bool seen = r.enabled && cam != null && cam.Sees(r.transform.position);
				if (seen)
					now.Add(r);
				if (seen != _visible.Contains(r))
					Message(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
			}
			_visible = now;
		}
	}
}
