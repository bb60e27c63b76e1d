// Stand-in for UnityEngine's GUI (plain C#, no engine): a button is "clicked" when the host pressed its label this frame.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return Input.GuiPressed.Contains(text);
		}
	}
}
