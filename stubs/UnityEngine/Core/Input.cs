// Stand-in for the Unity engine: Input, Touch and KeyCode, fed by the host (Host.SetKey, Host.SetAxis, Host.Touch).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<List<Touch>> touchFrames = new List<List<Touch>>();
		static readonly Dictionary<int, Vector2> lastTouchPosition = new Dictionary<int, Vector2>();
		static Touch[] current = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
		public static bool multiTouchEnabled { get; set; } = true;
		/// <summary>
		/// This stub always returns true, whatever the device, while Unity reports whether the
		/// device supports touch.
		/// </summary>
		public static bool touchSupported { get { return true; } }
		public static Touch[] touches { get { return current.ToArray(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		/// <summary>
		/// An axis that was never set gives 0 here, and GetButton reads the same table, while Unity
		/// throws an ArgumentException for an axis or button name its input manager does not
		/// define.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }

		/// <summary>
		/// A name that matches no key gives None, so the key reads as not held, while Unity throws
		/// an ArgumentException for an unknown key name; only "up", "down", "left" and "right" get
		/// an alias here.
		/// </summary>
		static KeyCode Parse(string name)
		{
			string n = name.Replace(" ", "");
			foreach (KeyCode k in System.Enum.GetValues(typeof(KeyCode)))
				if (string.Equals(k.ToString(), n, System.StringComparison.OrdinalIgnoreCase)) return k;
			if (n == "up" || n == "down" || n == "left" || n == "right") return Parse(n + "arrow");
			return KeyCode.None;
		}

		internal static void SetKey(KeyCode key, bool isDown) { if (isDown) held.Add(key); else held.Remove(key); }

		internal static void QueueTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			List<Touch> frame = touchFrames.FirstOrDefault(f => f.All(t => t.fingerId != fingerId));
			if (frame == null) touchFrames.Add(frame = new List<Touch>());
			// Every queued touch has a tapCount of 1 in this stub, while Unity counts quick
			// successive taps.
			frame.Add(new Touch { fingerId = fingerId, position = position, phase = phase, tapCount = 1 });
		}

		/// <summary>Takes this frame's keys and touches.</summary>
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(held.Except(heldLastFrame));
			up.UnionWith(heldLastFrame.Except(held));
			heldLastFrame.Clear(); heldLastFrame.UnionWith(held);
			List<Touch> frame = touchFrames.Count > 0 ? touchFrames[0] : new List<Touch>();
			if (touchFrames.Count > 0) touchFrames.RemoveAt(0);
			for (int i = 0; i < frame.Count; i++)
			{
				Touch t = frame[i];
				t.deltaTime = Time.unscaledDeltaTime;
				t.deltaPosition = lastTouchPosition.TryGetValue(t.fingerId, out Vector2 last) && t.phase != TouchPhase.Began ? t.position - last : Vector2.zero;
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) lastTouchPosition.Remove(t.fingerId);
				else lastTouchPosition[t.fingerId] = t.position;
				frame[i] = t;
				mousePosition = t.position;
			}
			current = frame.ToArray();
		}

		internal static void Reset()
		{
			held.Clear(); heldLastFrame.Clear(); down.Clear(); up.Clear(); axes.Clear();
			touchFrames.Clear(); lastTouchPosition.Clear(); current = new Touch[0];
			mousePosition = Vector3.zero; acceleration = new Vector3(0f, 0f, -1f);
		}
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get; set; } = 96f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
}
