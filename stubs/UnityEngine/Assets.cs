// Stand-in for UnityEngine's asset types (plain C#, no engine): Material, Mesh, Sprite.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Mesh : Object { }

	public class Sprite : Object { }
}
