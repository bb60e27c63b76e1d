// Stand-in for UnityEngine's CollisionFlags (plain C#, no engine): sides touched by CharacterController.Move.
namespace UnityEngine
{
	[System.Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}
}
