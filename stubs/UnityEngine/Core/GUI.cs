// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; a button returns true in the frame the host clicks its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }
		/// <summary>
		/// Each read gives a new empty GUIContent, where Unity keeps one shared instance.
		/// </summary>
		public static GUIContent none { get { return new GUIContent(""); } }
		public GUIContent() : this("") { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image) { this.image = image; text = ""; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.white;
		public Texture2D background { get; set; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			// Only font size, alignment, font style, word wrap, rich text and the normal state are
			// copied; Unity's copy constructor copies every setting, so fixed sizes, stretching,
			// padding, margin, font, hover and active states start at their defaults here.
			fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle; wordWrap = other.wordWrap; richText = other.richText;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
		}
		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public bool stretchWidth { get; set; }
		public bool stretchHeight { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public Font font { get; set; }
		/// <summary>A plain size: 8 by fontSize pixels a character, one line.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			// The size is estimated, not measured from a font as in Unity: 0.6 of the font size
			// per character wide by 1.4 of it high, with 12 for an unset size, so "abc" at
			// fontSize 0 gives 21.6 by 16.8.
			float size = fontSize > 0 ? fontSize : 12f;
			return new Vector2((content?.text ?? "").Length * size * 0.6f, size * 1.4f);
		}
		/// <summary>
		/// Width is ignored and text never wraps, unlike Unity, which wraps word-wrapping styles to
		/// the given width.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return CalcSize(content).y; }
	}

	public class Font : Object { }

	public sealed class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle textField { get; set; } = new GUIStyle();
		public GUIStyle textArea { get; set; } = new GUIStyle();
		public GUIStyle toggle { get; set; } = new GUIStyle();
		public GUIStyle window { get; set; } = new GUIStyle();
		public Font font { get; set; }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static string pendingClick;
		static bool clickTaken;
		internal static List<string> lastButtons = new List<string>();
		static List<string> buttons = new List<string>();
		internal static List<string> lastTexts = new List<string>();
		static List<string> texts = new List<string>();
		internal static List<string> lastFields = new List<string>();
		static List<string> fields = new List<string>();
		/// <summary>What the host typed for the next text field drawn: the field's number in drawing order (1 up), 0 for the first.</summary>
		internal static string typedText;
		internal static int typedField;

		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static bool changed { get; set; }

		internal static void BeginFrame() { buttons = new List<string>(); texts = new List<string>(); fields = new List<string>(); clickTaken = false; }
		internal static void EndFrame()
		{
			lastButtons = buttons;
			lastTexts = texts;
			lastFields = fields;
			if (pendingClick != null && !clickTaken) Debug.LogWarning("No OnGUI button labelled '" + pendingClick + "' this frame");
			pendingClick = null;
		}

		/// <summary>True for the first button this frame whose label the host clicked.</summary>
		internal static bool Clicked(string label)
		{
			buttons.Add(label);
			// Only the first button drawn this frame with the clicked label returns true, so a
			// later button with the same label never fires in that frame.
			if (!enabled || clickTaken || pendingClick == null || pendingClick != label) return false;
			clickTaken = true;
			changed = true;
			return true;
		}

		/// <summary>A text drawn this frame.</summary>
		internal static void Drawn(string text) { if (!string.IsNullOrEmpty(text)) texts.Add(text); }

		/// <summary>A text field drawn this frame: it takes the text the host typed for it, if any.</summary>
		internal static string Field(string text)
		{
			fields.Add(text);
			// With typedField 2, the first field drawn (count 1) keeps its text and the second
			// (count 2) takes the typed text; typedText is then cleared, so it is used only once.
			if (typedText != null && enabled && (typedField == 0 || typedField == fields.Count)) { text = typedText; typedText = null; changed = true; }
			return text;
		}

		public static bool Button(Rect position, string text) { return Clicked(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(text); }
		public static bool Button(Rect position, GUIContent content) { return Clicked(content.text); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(content.text); }
		public static bool Button(Rect position, Texture image) { return Clicked(image?.name ?? ""); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(image?.name ?? ""); }
		public static bool RepeatButton(Rect position, string text) { return Clicked(text); }
		public static void Label(Rect position, string text) { Drawn(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Drawn(text); }
		public static void Label(Rect position, GUIContent content) { Drawn(content.text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Drawn(content.text); }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { Drawn(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Drawn(text); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static string TextField(Rect position, string text) { return Field(text); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Field(text); }
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(text) ? !value : value; }
		/// <summary>
		/// Sliders give back the value unchanged, so nothing can move them, unlike Unity.
		/// </summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
		public delegate void WindowFunction(int id);
		/// <summary>
		/// The rect comes back unchanged, so the window never moves, where Unity returns the
		/// position the user dragged it to.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { func(id); return clientRect; }
		public static void DragWindow() { }
		public static void DragWindow(Rect position) { }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUI.Clicked(content.text); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Clicked(image?.name ?? ""); }
		public static bool RepeatButton(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Drawn(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Drawn(text); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUI.Drawn(content.text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Drawn(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Field(text); }
		/// <summary>
		/// maxLength is ignored here; Unity stops the text at that length.
		/// </summary>
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return GUI.Field(text); }
		public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Field(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Clicked(text) ? !value : value; }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Clicked(text) ? !value : value; }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, string text) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { func(id); return screenRect; }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}
}
