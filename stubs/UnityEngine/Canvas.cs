// Stand-in for UnityEngine's Canvas, CanvasGroup and RectTransform (plain C#, no engine): UI layout state only.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class CanvasGroup : Component
	{
		float _alpha = 1f;

		public float alpha { get { return _alpha; } set { _alpha = Mathf.Clamp01(value); } }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);
	}
}
