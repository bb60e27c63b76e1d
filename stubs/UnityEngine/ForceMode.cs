// Stand-in for UnityEngine's ForceMode (plain C#, no engine).
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}
}
