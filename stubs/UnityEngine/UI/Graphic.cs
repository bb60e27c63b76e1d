// Stand-in for UnityEngine.UI's Graphic family (plain C#, no engine): colour, material and content, nothing drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		static Material _defaultMaterial;
		public Color color = Color.white;
		Material _material;

		public static Material defaultGraphicMaterial
		{
			get { return _defaultMaterial ?? (_defaultMaterial = new Material { name = "Default UI Material" }); }
		}

		// Null puts the default UI material back, as in Unity.
		public virtual Material material { get { return _material ?? defaultGraphicMaterial; } set { _material = value; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}
}
