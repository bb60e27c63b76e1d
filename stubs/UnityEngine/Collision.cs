// Stand-in for UnityEngine's Collision (plain C#, no engine): the argument of OnCollisionEnter; the game reads none of its members.
namespace UnityEngine
{
	public class Collision
	{
	}
}
