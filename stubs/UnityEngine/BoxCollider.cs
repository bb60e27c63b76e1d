// Stand-in for UnityEngine's BoxCollider (plain C#, no engine): center and size scaled by lossyScale.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Physics.Box WorldBox()
		{
			return MakeBox(center, AbsScale(size * 0.5f, transform.lossyScale));
		}
	}
}
