// Stand-in for UnityEngine's asset types (plain C#, no engine): Material, Mesh, Sprite, Texture, Font.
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

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class Font : Object { }
}
