// Stand-in for UnityEngine's ForceMode (plain C#, no engine).
namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse = 1
	}
}
