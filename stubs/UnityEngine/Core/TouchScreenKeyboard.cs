// Stand-in for the Unity engine: the on-screen keyboard, answered by what the host types (Host.TypeText).
namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default = 0 }

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;

		public string text { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public bool active { get { return open == this; } }

		/// <summary>Opens the keyboard; text the host typed before it opened answers it at once.</summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
		{
			open = new TouchScreenKeyboard { text = text };
			if (GUI.typedText != null) { Type(GUI.typedText); GUI.typedText = null; }
			return open;
		}

		internal static void Type(string typed)
		{
			if (open == null) { GUI.typedText = typed; return; }
			if (typed == null) open.wasCanceled = true;
			else open.text = typed;
			open.done = true;
			open = null;
		}

		internal static void Reset() { open = null; }
	}
}
