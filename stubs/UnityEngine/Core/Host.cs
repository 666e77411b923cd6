// Stand-in for the Unity engine: the host's hook. The start (or a test) registers scene builders, feeds input and runs frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Unscaled seconds that one frame lasts.</summary>
		public static float FrameTime = 0.02f;
		public static bool QuitRequested;
		internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();

		/// <summary>The builder runs when Application.LoadLevel names the scene; Awake and OnEnable follow once it has set the fields.</summary>
		public static void RegisterScene(string name, Action build) { Scenes[name] = build; }
		public static void LoadScene(string name) { Application.LoadLevel(name); }
		/// <summary>Registers a prefab, e.g. <c>Host.RegisterPrefab("LevelElements/Cone", cone => cone.AddComponent&lt;BoxCollider&gt;())</c>: the first Resources.Load of the path builds the asset once, outside the scene (no messages; children made inside build are assets too), and Instantiate copies it with its components and children.</summary>
		public static void RegisterPrefab(string path, Action<GameObject> build) { Prefabs[path] = build; Resources.Forget(path); }
		/// <summary>Builds objects as a scene does: Awake and OnEnable run after build returns.</summary>
		public static void Build(Action build) { PlayerLoop.Deferred(build); }

		public static void RunFrame() { PlayerLoop.RunFrame(); }
		public static void RunFrames(int count) { for (int i = 0; i < count && !QuitRequested; i++) PlayerLoop.RunFrame(); }
		public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameTime)); }

		/// <summary>Holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetMousePosition(Vector3 position) { Input.mousePosition = position; }
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
		/// <summary>Queues a touch for the next frame (one touch per frame and finger).</summary>
		public static void Touch(int fingerId, Vector2 position, TouchPhase phase) { Input.QueueTouch(fingerId, position, phase); }
		/// <summary>
		/// A drag: a touch that begins at the point, moves by the offset in even steps over the frames and ends
		/// (with no offset, a hold); the frames run.
		/// </summary>
		public static void Drag(Vector2 from, Vector2 offset, int frames)
		{
			frames = Math.Max(frames, 1);
			Input.QueueTouch(0, from, TouchPhase.Began);
			for (int i = 1; i <= frames; i++)
				Input.QueueTouch(0, from + offset * ((float)i / frames), offset == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved);
			Input.QueueTouch(0, from + offset, TouchPhase.Ended);
			RunFrames(frames + 3);
		}
		/// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause to the active behaviours.</summary>
		public static void ApplicationPause(bool paused) { PlayerLoop.SendApplicationPause(paused); }
		/// <summary>
		/// Answers the open on-screen keyboard (a prompt), else the next one opened or the next OnGUI text field drawn (the
		/// field-th in drawing order, when field is above 0); null cancels an open keyboard.
		/// </summary>
		public static void TypeText(string text, int field = 0) { GUI.typedField = field; TouchScreenKeyboard.Type(text); }
		/// <summary>The values of the OnGUI text fields drawn in the last frame, in drawing order.</summary>
		public static IList<string> GuiFields { get { return GUI.lastFields; } }
		/// <summary>The texts (labels, boxes, text fields) that OnGUI drew in the last frame.</summary>
		public static IList<string> GuiTexts { get { return GUI.lastTexts; } }
		/// <summary>The OnGUI button with this label returns true in the next frame.</summary>
		public static void ClickGui(string label) { GUI.pendingClick = label; }
		/// <summary>The button labels that OnGUI offered in the last frame.</summary>
		public static IList<string> GuiButtons { get { return GUI.lastButtons; } }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		/// <summary>The model SystemInfo.deviceModel names (a desktop "PC" until set).</summary>
		public static void SetDeviceModel(string model) { SystemInfo.deviceModel = model; }

		/// <summary>Forgets every object, timer, input and time: a fresh host, for tests.</summary>
		public static void Reset()
		{
			PlayerLoop.Reset();
			Time.Reset();
			Input.Reset();
			GUI.pendingClick = null;
			GUI.typedText = null;
			TouchScreenKeyboard.Reset();
			QuitRequested = false;
			Application.loadedLevelName = "";
			Scenes.Clear();
			Prefabs.Clear();
			Resources.Forget(null);
		}
	}
}
