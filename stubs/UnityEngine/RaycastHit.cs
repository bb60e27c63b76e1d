// Stand-in for UnityEngine's RaycastHit (plain C#, no engine).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 normal { get; internal set; }
	}
}
