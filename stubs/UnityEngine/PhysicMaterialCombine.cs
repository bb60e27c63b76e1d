// Stand-in for UnityEngine's PhysicMaterialCombine (plain C#, no engine): kept, not used in the plain physics.
namespace UnityEngine
{
	public enum PhysicMaterialCombine
	{
		Average = 0,
		Multiply = 1,
		Minimum = 2,
		Maximum = 3
	}
}
