// Stand-in for UnityEngine's PhysicMaterialCombine (plain C#, no engine): kept, not used in the plain physics.
namespace UnityEngine
{
	public enum PhysicMaterialCombine
	{
		Average = 0
	}
}
