// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility, GUISkin, GUIStyle) and Screen: each draw of the frame is recorded for the host, nothing is shown.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public static class GUI
	{
		// One recorded draw: Kind is DrawTexture, Label, Button or RotateAroundPivot; Text is the text or texture name
		// (the angle for RotateAroundPivot, whose Rect is the pivot); Alpha is GUI.color.a at the time;
		// TextColor is the colour a text is drawn in (none for a texture).
		public struct Draw
		{
			public string Kind;
			public Rect Rect;
			public string Text;
			public float Alpha;
			public Color? TextColor;
			public override string ToString()
			{
				return string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" ({2:0.#}, {3:0.#}, {4:0.#}, {5:0.#}) alpha {6:0.##}", Kind, Text, Rect.x, Rect.y, Rect.width, Rect.height, Alpha);
			}
		}
		public static readonly List<Draw> Draws = new List<Draw>();

		static GUISkin defaultSkin, current;
		static GUISkin Default
		{
			get
			{
				if (defaultSkin == null)
				{
					defaultSkin = new GUISkin { name = "Default" };
					defaultSkin.label.normal.textColor = defaultSkin.button.normal.textColor = Color.white;
				}
				return defaultSkin;
			}
		}
		public static GUISkin skin { get { return current ?? (current = Default); } set { current = value ?? Default; } }
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;

		internal static void BeginFrame()
		{
			Draws.Clear();
			BeginScript();
		}
		// As in Unity, each script's OnGUI starts with the default skin and colours.
		internal static void BeginScript()
		{
			current = null;
			color = Color.white;
			backgroundColor = Color.white;
		}
		internal static void Record(string kind, Rect rect, string text, Color? textColor = null) { Draws.Add(new Draw { Kind = kind, Rect = rect, Text = text ?? "", Alpha = color.a, TextColor = textColor }); }
		static string Name(Texture t) { return ReferenceEquals(t, null) ? "" : t.name; }

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, Name(image)); }
		public static void Label(Rect position, string text) { Record("Label", position, text, skin.label.normal.textColor); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style.normal.textColor); }
		public static bool Button(Rect position, string text) { Record("Button", position, text, skin.button.normal.textColor); return Clicked(position); }
		public static bool Button(Rect position, Texture image) { Record("Button", position, Name(image)); return Clicked(position); }

		// GUI rects have y down from the top; Input.mousePosition has y up from the bottom.
		static bool Clicked(Rect r)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.Record("RotateAroundPivot", new Rect(pivotPoint.x, pivotPoint.y, 0, 0), angle.ToString(CultureInfo.InvariantCulture));
		}
	}
}
