// Stand-in for UnityEngine's Collision (plain C#, no engine): the other side of an OnCollisionEnter.
namespace UnityEngine
{
	public class Collision
	{
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public Vector3 relativeVelocity { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}
}
