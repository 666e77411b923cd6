// The start: plays Unity's part for the game. It registers a builder for each scene the game names, loads the menu,
// runs frames and takes host events from standard input, one a line:
//   frames N | tap NAME | gui LABEL | key K [up] | axis NAME VALUE | show | quit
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
			Host.LoadScene(UnitySceneManager.MenuSceneName);
			Host.RunFrames(1);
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
				case "tap": Tap(arg); break;
				case "key":
					string[] k = arg.Split(' ');
					if (Enum.TryParse(k[0], true, out KeyCode key)) Host.SetKey(key, !(k.Length > 1 && k[1] == "up"));
					else Console.WriteLine("unknown key " + k[0]);
					Host.RunFrames(1);
					break;
				case "axis":
					string[] a = arg.Split(' ');
					Host.SetAxis(a[0], a.Length > 1 && float.TryParse(a[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : 0f);
					Host.RunFrames(1);
					break;
				case "show": Show(); break;
				case "quit": return false;
				default: Console.WriteLine("unknown command: " + parts[0]); break;
			}
			return true;
		}

		/// <summary>Touches the named object where a camera sees it: a touch down in one frame, up in the next.</summary>
		public static void Tap(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null) { Console.WriteLine("no active object named " + name); return; }
			UnityEngine.UI.Button uiButton = target.GetComponent<UnityEngine.UI.Button>();
			if (uiButton != null) { uiButton.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null)); Host.RunFrames(1); return; }
			Vector2 point = ScreenPoint(target.transform.position);
			Host.Touch(0, point, TouchPhase.Began);
			Host.Touch(0, point, TouchPhase.Ended);
			Host.RunFrames(3);
		}

		/// <summary>Where a world point is on the screen, seen through the touch camera (DragObserver's), else the first camera.</summary>
		public static Vector2 ScreenPoint(Vector3 world)
		{
			Camera cam = DragObserver.Instance != null && DragObserver.Instance.Cam != null ? DragObserver.Instance.Cam : Camera.allCameras.FirstOrDefault();
			if (cam == null) return new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector3 viewport = cam.WorldToViewportPoint(world);
			return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
		}

		/// <summary>Prints the scene, the active objects that carry text with their text, and the OnGUI buttons on offer.</summary>
		static void Show()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
			{
				PropertyInfo text = c.GetType().GetProperty("text", typeof(string)) ?? c.GetType().GetProperty("Text", typeof(string));
				if (text == null || !text.CanRead || (c is Behaviour b && !b.enabled)) continue;
				Console.WriteLine("  " + c.name + ": " + text.GetValue(c));
			}
			if (Host.GuiButtons.Count > 0) Console.WriteLine("  gui: " + string.Join(" | ", Host.GuiButtons));
		}
	}
}
