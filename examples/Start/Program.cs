// The start: plays Unity's part for the game. It registers a builder for each scene the game names, loads the first scene (which loads the menu),
// runs frames and takes host events from standard input, one a line:
//   frames N | tap NAME [DX DY] | drag NAME DX DY [FRAMES] | gui LABEL | type [#N] [TEXT] | pause on|off | key K [up] | axis NAME VALUE | tilt X Y Z | show | quit
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ParkingGame.Gameplay;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PARKING_DATA") ?? Path.Combine(Path.GetTempPath(), "ParkingGame");
			Directory.CreateDirectory(data);
			Application.persistentDataPath = data;
			Scenes.Register();
			Host.LoadScene(Scenes.BootSceneName);
			Host.RunFrames(2);
			Console.WriteLine("started: scene " + Application.loadedLevelName);
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				if (!Command(line)) break;
			}
			return 0;
		}

		static bool Command(string line)
		{
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "frames": Host.RunFrames(int.TryParse(arg, out int n) ? n : 1); break;
				case "gui": Host.ClickGui(arg); Host.RunFrames(2); break;
				case "tap":
					string[] t = arg.Split(' ');
					Tap(t[0], t.Length > 2 ? new Vector2(Number(t[1]), Number(t[2])) : Vector2.zero);
					break;
				case "drag":
					string[] d = arg.Split(' ');
					if (d.Length < 3) { Console.WriteLine("drag NAME DX DY [FRAMES]"); break; }
					Drag(d[0], Number(d[1]), Number(d[2]), d.Length > 3 ? (int)Number(d[3]) : 10);
					break;
				case "type":
					int field = 0;
					string typed = parts.Length > 1 ? arg : null;
					if (typed != null && typed.StartsWith("#"))
					{
						string[] f = typed.Split(new[] { ' ' }, 2);
						int.TryParse(f[0].Substring(1), out field);
						typed = f.Length > 1 ? f[1] : "";
					}
					Host.TypeText(typed, field);
					Host.RunFrames(2);
					break;
				case "pause": Host.ApplicationPause(arg != "off"); Host.RunFrames(1); break;
				case "key":
					string[] k = arg.Split(' ');
					if (Enum.TryParse(k[0], true, out KeyCode key)) Host.SetKey(key, !(k.Length > 1 && k[1] == "up"));
					else Console.WriteLine("unknown key " + k[0]);
					Host.RunFrames(1);
					break;
				case "axis":
					string[] a = arg.Split(' ');
					Host.SetAxis(a[0], a.Length > 1 ? Number(a[1]) : 0f);
					Host.RunFrames(1);
					break;
				case "tilt":
					string[] g = arg.Split(' ');
					Host.SetAcceleration(new Vector3(Number(g[0]), g.Length > 1 ? Number(g[1]) : 0f, g.Length > 2 ? Number(g[2]) : 0f));
					Host.RunFrames(1);
					break;
				case "show": Show(); break;
				case "quit": return false;
				default: Console.WriteLine("unknown command: " + parts[0]); break;
			}
			return true;
		}

		static float Number(string text)
		{
			return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0f;
		}

		/// <summary>
		/// Touches the named object (offset by screen pixels) where a camera sees it: a touch down in one frame, up in the
		/// next. A UI element (a click handler) is clicked at its screen point instead.
		/// </summary>
		public static void Tap(string name, Vector2 offset = default(Vector2))
		{
			GameObject target = GameObject.Find(name);
			if (target == null) { Console.WriteLine("no active object named " + name); return; }
			UnityEngine.EventSystems.IPointerClickHandler[] handlers = target.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>();
			Vector2 point = ScreenPoint(target) + offset;
			if (point.x < 0f || point.y < 0f || point.x > Screen.width || point.y > Screen.height) { Console.WriteLine(name + " is off the screen"); return; }
			if (handlers.Length > 0)
			{
				foreach (UnityEngine.EventSystems.IPointerClickHandler handler in handlers)
					handler.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { position = point, pressPosition = point });
				Host.RunFrames(1);
				return;
			}
			Host.Touch(0, point, TouchPhase.Began);
			Host.Touch(0, point, TouchPhase.Ended);
			Host.RunFrames(3);
		}

		/// <summary>A touch that begins on the named object, moves by dx, dy screen pixels over the frames and ends.</summary>
		public static void Drag(string name, float dx, float dy, int frames = 10)
		{
			GameObject target = GameObject.Find(name);
			if (target == null) { Console.WriteLine("no active object named " + name); return; }
			Host.Drag(ScreenPoint(target), new Vector2(dx, dy), frames);
		}

		/// <summary>Where the object is on the screen: a UI element's rectangle is in screen pixels, anything else is seen through a camera.</summary>
		public static Vector2 ScreenPoint(GameObject target)
		{
			if (target.transform is RectTransform rect) return new Vector2(rect.position.x, rect.position.y);
			return ScreenPoint(target.transform.position);
		}

		/// <summary>Where a world point is on the screen, seen through the touch camera (DragObserver's), else the first camera.</summary>
		public static Vector2 ScreenPoint(Vector3 world)
		{
			Camera cam = DragObserver.Instance != null && DragObserver.Instance.Cam != null ? DragObserver.Instance.Cam : Camera.allCameras.FirstOrDefault();
			if (cam == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector3 viewport = cam.WorldToViewportPoint(world);
			return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
		}

		/// <summary>
		/// Prints the scene, the active objects that carry text with their text, what OnGUI drew as text and the OnGUI
		/// buttons on offer; then, apart, the start's own readouts (state it shows a reader, no text of the game).
		/// </summary>
		static void Show()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			var readouts = new System.Collections.Generic.List<string>();
			var shown = new System.Collections.Generic.HashSet<(GameObject, object)>();
			foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
			{
				PropertyInfo text = c.GetType().GetProperty("text", typeof(string)) ?? c.GetType().GetProperty("Text", typeof(string));
				if (text == null || !text.CanRead || (c is Behaviour b && !b.enabled) || !shown.Add((c.gameObject, text.GetValue(c)))) continue;
				string line = c.name + ": " + text.GetValue(c);
				if (c.GetComponents<Component>().Any(o => o.GetType().Assembly == typeof(Program).Assembly)) readouts.Add(line);
				else Console.WriteLine("  " + line);
			}
			if (Host.GuiTexts.Count > 0) Console.WriteLine("  gui text: " + string.Join(" | ", Host.GuiTexts));
			if (Host.GuiFields.Count > 0) Console.WriteLine("  gui fields: " + string.Join(" | ", Host.GuiFields.Select((f, i) => "#" + (i + 1) + " " + f)));
			if (Host.GuiButtons.Count > 0) Console.WriteLine("  gui: " + string.Join(" | ", Host.GuiButtons));
			foreach (string line in readouts) Console.WriteLine("  readout " + line);
		}
	}
}
