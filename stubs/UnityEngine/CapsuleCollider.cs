// Stand-in for UnityEngine's CapsuleCollider (plain C#, no engine): the box around the scaled capsule.
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Physics.Box WorldBox()
		{
			return MakeBox(center, CapsuleHalf(radius, height, direction, transform.lossyScale));
		}
	}
}
