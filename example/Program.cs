// The start: does the host's part (what Unity's player does) and no more. It registers the game's
// scenes, loads "Loading", runs frames and reads commands from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// The GAME_DATA environment variable picks the save folder; without it, a "platformer"
			// folder under local application data is used, and it is created before any scene
			// loads.
			string data = Environment.GetEnvironmentVariable("GAME_DATA")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer");
			Directory.CreateDirectory(data);
			Scenes.Start(data);
			Console.WriteLine("Commands: tap NAME, down NAME, up NAME, swipe left|right, key KEYCODE, type NAME TEXT, wait SECONDS, show, gizmos, prefs, quit");
			string line;
			// Input stops when the game sets Host.QuitCalled or standard input ends, since
			// ReadLine then returns null.
			while (!Host.QuitCalled && (line = Console.ReadLine()) != null)
			{
				// The line splits into at most two parts, so for "type NAME TEXT" the text keeps
				// its own spaces.
				string[] parts = line.Trim().Split(new[] { ' ' }, 2);
				string arg = parts.Length > 1 ? parts[1].Trim() : "";
				switch (parts[0])
				{
					case "tap": Pointer(arg, Host.Click); break;
					case "down": Pointer(arg, Host.PointerDown); break;
					case "up": Pointer(arg, Host.PointerUp); break;
					case "swipe":
						// Pressed on one side of the screen, dragged across and released: left = on to the next page.
						if (arg != "left" && arg != "right") { Console.WriteLine("swipe left or swipe right"); break; }
						// With a screen 800 wide, "swipe left" presses at x 560, then releases at
						// x 240 on the next frame, both at half the height.
						float from = arg == "left" ? 0.7f : 0.3f;
						Host.SetMouse(new Vector3(Screen.width * from, Screen.height / 2f, 0), true);
						Host.Step();
						Host.SetMouse(new Vector3(Screen.width * (1 - from), Screen.height / 2f, 0), false);
						Host.Step();
						Host.Run(0.5f);
						break;
					case "key":
						KeyCode key;
						// Key names match without regard to case, so "escape" finds
						// KeyCode.Escape.
						if (Enum.TryParse(arg, true, out key)) { Host.PressKey(key); Host.Run(0.5f); }
						else Console.WriteLine("no key " + arg);
						break;
					case "type":
						// If only a name is given, the field is set to empty text.
						string[] typed = arg.Split(new[] { ' ' }, 2);
						GameObject field = Find(typed[0]);
						if (field != null && field.GetComponent<InputField>() != null) field.GetComponent<InputField>().text = typed.Length > 1 ? typed[1] : "";
						else Console.WriteLine("no input field named " + typed[0]);
						break;
					// The invariant culture makes "wait 1.5" read a dot as the decimal point
					// whatever the machine's locale.
					case "wait": Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
					case "show": Console.Write(Show()); break;
					case "gizmos":
						// As the editor draws them (a debug build).
						Host.DebugBuild = true;
						Host.DrawGizmos();
						Host.DebugBuild = false;
						foreach (GizmoShape g in Gizmos.Drawn) Console.WriteLine(g.Shape + " at " + g.Center + " size " + g.Size + " colour " + g.Color);
						break;
					case "prefs": Console.Write(Host.DumpPrefs()); break;
					case "quit": return;
					case "": break;
					default: Console.WriteLine("unknown command " + parts[0]); break;
				}
				// Logs are cleared after every command, so each command begins with an empty log.
				Host.Logs.Clear();
			}
		}

		/// <summary>
		/// After sending the pointer event, half a second of frames runs so that its effects show
		/// up in the next "show".
		/// </summary>
		static void Pointer(string name, Func<GameObject, bool> send)
		{
			GameObject go = Find(name);
			if (go == null) { Console.WriteLine("nothing to tap named " + name); return; }
			send(go);
			Host.Run(0.5f);
		}

		// The active object of that name, the last created first (the open dialog's before the scene's).
		public static GameObject Find(string name)
		{
			return Host.SceneObjects().Where(g => g.activeInHierarchy && g.name == name).LastOrDefault();
		}

		public static string Show()
		{
			var s = new System.Text.StringBuilder();
			var objects = Host.SceneObjects().Where(g => g.activeInHierarchy).ToList();
			s.AppendLine("scene: " + Application.loadedLevelName);
			// The MaskCanvas dialog is left out of the open list, and "(Clone)" is stripped from
			// instantiated dialog names.
			var dialog = objects.Select(g => g.GetComponent<BaseDialog>()).Where(d => d != null && d.dialogType != UGUIManager.DialogType.MaskCanvas).Select(d => d.name.Replace("(Clone)", "")).ToList();
			s.AppendLine("open: " + string.Join(", ", dialog));
			s.AppendLine("texts: " + string.Join(" | ", objects.Select(g => g.GetComponent<Text>()).Where(t => t != null && t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.text)));
			// An object counts as tappable if any of its behaviours handles event-system events,
			// and each name is listed once.
			s.AppendLine("tap: " + string.Join(", ", objects.Where(g => g.GetComponents<MonoBehaviour>().Any(b => b is IEventSystemHandler)).Select(g => g.name).Distinct()));
			// Counts and the player's position appear only in "Level_" scenes that have a
			// GameManager.
			if (GameManager.Instance != null && Application.loadedLevelName.StartsWith("Level_"))
			{
				GameManager gm = GameManager.Instance;
				GameObject player = GameObject.FindWithTag("Player");
				s.AppendLine(string.Format("blue stones: {0}, medallions: {1}, lives: {2}, time: {3:0.0}", gm.blueStoneCount, gm.medallionCount, gm.lifeCount, gm.passedTime)
					+ (player != null ? string.Format(", player at ({0:0.0}, {1:0.0})", player.transform.position.x, player.transform.position.y) : ""));
			}
			// Only enabled, playing, unmuted sources with a clip are listed; a source named
			// "Music" is marked as music, and volumes show two decimals.
			s.AppendLine("playing: " + string.Join(", ", objects.SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.enabled && a.isPlaying && !a.mute && a.clip != null)
				.Select(a => a.clip.name + string.Format(a.name == "Music" ? " (music, volume {0:0.00})" : " (volume {0:0.00})", a.volume))));
			return s.ToString();
		}
	}
}
