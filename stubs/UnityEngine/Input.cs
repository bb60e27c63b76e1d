// Stand-in for UnityEngine's Input (plain C#, no engine): keys, buttons and the mouse fed by the host, latched per frame.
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
				// A press lasts one frame only. A key pressed before a frame is in now and down
				// for that frame, then falls into up on the next frame unless it is pressed again.
				// Unity instead follows the real device state.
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
		internal static Vector3 Mouse;
		internal static readonly List<string> GuiPressed = new List<string>(), NextGuiPressed = new List<string>();

		public static bool GetKeyDown(KeyCode key) { return _keys.down.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return _buttons.down.Contains(buttonName); }
		public static bool GetMouseButtonDown(int button) { return _mouse.down.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return _mouse.up.Contains(button); }
		public static Vector3 mousePosition { get { return Mouse; } }
		// No touch screen and no controllers.
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static string[] GetJoystickNames() { return new string[0]; }

		internal static void Press(KeyCode key)
		{
			_keys.pressed.Add(key);
		}

		internal static void Press(string button)
		{
			_buttons.pressed.Add(button);
		}

		internal static void Press(int mouseButton, bool hold)
		{
			if (hold)
				_mouse.held.Add(mouseButton);
			else
				_mouse.held.Remove(mouseButton);
		}

		internal static void Latch()
		{
			_keys.Step();
			_buttons.Step();
			_mouse.Step();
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
			Mouse = Vector3.zero;
			GuiPressed.Clear();
			NextGuiPressed.Clear();
		}
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}
}
