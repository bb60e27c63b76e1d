// Stand-in for UnityEngine.UI's Selectable, Button and InputField (plain C#, no engine): state only; a click runs the button's onClick.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			onClick.Invoke();
		}

		// Each call is kept as target and method, as the editor's persistent calls are, so that
		// Instantiate points a copied button at the copied target.
		public class ButtonClickedEvent
		{
			List<object> _targets = new List<object>();
			List<MethodInfo> _methods = new List<MethodInfo>();

			public void AddListener(Events.UnityAction call)
			{
				_targets.Add(call.Target);
				_methods.Add(call.Method);
			}

			public void Invoke()
			{
				for (int i = 0; i < _methods.Count; i++)
					_methods[i].Invoke(_targets[i], BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
