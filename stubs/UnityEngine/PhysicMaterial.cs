// Stand-in for UnityEngine's PhysicMaterial (plain C#, no engine): dynamicFriction slows a body resting on ground.
namespace UnityEngine
{
	public class PhysicMaterial
	{
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Average;
	}
}
