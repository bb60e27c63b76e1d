// Stand-in for UnityEngine's GUIText (plain C#, no engine): the text it would show.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";
	}
}
