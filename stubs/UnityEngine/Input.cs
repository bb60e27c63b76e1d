// Stand-in for UnityEngine's Input (plain C#, no engine): keys, buttons, mouse and touches fed by the host, latched per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// Host-set state becomes the frame's state at the start of each frame; down/up are the changes.
		sealed class Latched<T>
		{
			public readonly HashSet<T> held = new HashSet<T>(), pressed = new HashSet<T>();
			public HashSet<T> now = new HashSet<T>(), down = new HashSet<T>(), up = new HashSet<T>();

			public void Step()
			{
				HashSet<T> next = new HashSet<T>(held);
				next.UnionWith(pressed);
				pressed.Clear();
				down = new HashSet<T>(next);
				down.ExceptWith(now);
				up = new HashSet<T>(now);
				up.ExceptWith(next);
				now = next;
			}

			public void Clear()
			{
				held.Clear();
				pressed.Clear();
				now.Clear();
				down.Clear();
				up.Clear();
			}
		}

		static readonly Latched<KeyCode> _keys = new Latched<KeyCode>();
		static readonly Latched<string> _buttons = new Latched<string>();
		static readonly Latched<int> _mouse = new Latched<int>();
		static Touch[] _touches = new Touch[0];
		internal static Touch[] NextTouches = new Touch[0];
		internal static Vector3 Mouse;
		internal static readonly List<string> GuiPressed = new List<string>(), NextGuiPressed = new List<string>();

		public static bool GetKey(KeyCode key) { return _keys.now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _keys.down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _keys.up.Contains(key); }
		public static bool GetButton(string buttonName) { return _buttons.now.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return _buttons.down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return _buttons.up.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return _mouse.now.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return _mouse.down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return _mouse.up.Contains(button); }
		public static bool anyKeyDown { get { return _keys.down.Count + _buttons.down.Count + _mouse.down.Count > 0; } }
		public static Vector3 mousePosition { get { return Mouse; } }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			return _touches[index];
		}

		public static string[] GetJoystickNames()
		{
			return Host.JoystickNames.ToArray();
		}

		internal static void Press(KeyCode key, bool hold, bool once)
		{
			Set(_keys, key, hold, once);
		}

		internal static void Press(string button, bool hold, bool once)
		{
			Set(_buttons, button, hold, once);
		}

		internal static void Press(int mouseButton, bool hold)
		{
			Set(_mouse, mouseButton, hold, false);
		}

		static void Set<T>(Latched<T> latch, T what, bool hold, bool once)
		{
			if (once)
				latch.pressed.Add(what);
			else if (hold)
				latch.held.Add(what);
			else
				latch.held.Remove(what);
		}

		internal static void Latch()
		{
			_keys.Step();
			_buttons.Step();
			_mouse.Step();
			_touches = NextTouches;
			NextTouches = new Touch[0];
			GuiPressed.Clear();
			GuiPressed.AddRange(NextGuiPressed);
			NextGuiPressed.Clear();
		}

		internal static void EndFrame()
		{
			GuiPressed.Clear();
		}

		internal static void Reset()
		{
			_keys.Clear();
			_buttons.Clear();
			_mouse.Clear();
			_touches = NextTouches = new Touch[0];
			Mouse = Vector3.zero;
			GuiPressed.Clear();
			NextGuiPressed.Clear();
		}
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}
}
