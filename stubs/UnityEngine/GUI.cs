// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI (GUI, GUILayout, styles, skins, events). Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8 }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public float fixedWidth;
		public float fixedHeight;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = Copy(other.normal);
			hover = Copy(other.hover);
			active = Copy(other.active);
			fontSize = other.fontSize;
			alignment = other.alignment;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }

		// A style named by a string is looked up in the active skin, as Unity does.
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle toggle = new GUIStyle { name = "toggle" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName) { return FindStyle(styleName); }

		// Built-in styles first, then the custom ones (names ignore case); a missing style is added.
		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new[] { box, label, button, toggle, window })
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
					return s;
			foreach (GUIStyle s in customStyles)
				if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
					return s;
			// Here a name that matches no style creates and keeps a new empty style, whereas
			// Unity's FindStyle gives null.
			GUIStyle added = new GUIStyle { name = styleName };
			List<GUIStyle> all = new List<GUIStyle>(customStyles);
			all.Add(added);
			customStyles = all.ToArray();
			return added;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// What this frame's OnGUI calls drew, for the host to show.
		internal static readonly List<string> frameText = new List<string>();

		// Groups, areas and windows: each has an origin on screen and a list cursor for GUILayout.
		internal sealed class Area
		{
			public Vector2 origin;
			public float width;
			public float y;
		}

		static readonly Stack<Area> areas = new Stack<Area>();
		static readonly Area screen = new Area();
		static GUISkin chosen, builtIn;

		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Color backgroundColor = Color.white;
		public static int depth;
		public static bool enabled = true;

		public static GUISkin skin
		{
			get
			{
				if (chosen != null)
					return chosen;
				if (builtIn == null)
					builtIn = new GUISkin();
				return builtIn;
			}
			set { chosen = value; }
		}

		// Called by the loop before the frame's OnGUI calls.
		internal static void BeginFrame()
		{
			frameText.Clear();
			areas.Clear();
			screen.y = 0f;
			chosen = null;
			color = contentColor = backgroundColor = Color.white;
			depth = 0;
			enabled = true;
			// Each frame gets a single event, and a key release takes precedence over a mouse
			// release, so an OnGUI that checks for MouseUp misses a click made in a frame when any
			// key went up. Unity sends each input event separately, with Layout and Repaint events
			// of their own.
			Event.current = new Event { type = KeyReleased() ? EventType.KeyUp : Input.GetMouseButtonUp(0) ? EventType.MouseUp : EventType.Repaint };
		}

		static bool KeyReleased()
		{
			foreach (KeyCode k in System.Enum.GetValues(typeof(KeyCode)))
				if (Input.keys.Up(k))
					return true;
			return false;
		}

		internal static Area Top { get { screen.width = Screen.width; return areas.Count > 0 ? areas.Peek() : screen; } }

		internal static void Push(Vector2 origin, float width) { areas.Push(new Area { origin = origin, width = width }); }

		internal static void Pop()
		{
			if (areas.Count > 0)
				areas.Pop();
		}

		internal static void Record(string text)
		{
			if (!string.IsNullOrEmpty(text))
				frameText.Add(text);
		}

		// The left button went up this frame with the mouse (bottom-left origin) inside the rect,
		// which is relative to the current group, area or window.
		internal static bool Clicked(Rect rect)
		{
			if (!enabled || !Input.GetMouseButtonUp(0))
				return false;
			Vector3 mouse = Input.mousePosition;
			Vector2 origin = Top.origin;
			return rect.Contains(new Vector2(mouse.x - origin.x, Screen.height - mouse.y - origin.y));
		}

		/// <summary>
		/// Nothing is drawn: the text only goes into the frame's list for the host, while Unity
		/// renders the control.
		/// </summary>
		public static void Label(Rect position, string text) { Record(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
		public static void Label(Rect position, Texture image) { }

		public static void Box(Rect position, string text) { Record(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Record(text); }

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record(text);
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			Record(text);
			return Clicked(position) ? !value : value;
		}

		/// <summary>
		/// Like the texture overload of Label, both DrawTexture overloads here draw and record
		/// nothing, while Unity renders the image.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }

		// Windows are placed in screen coordinates; their contents are relative to the window.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, skin.window); }

		/// <summary>
		/// The window function runs at once and the rect comes back unchanged, since nothing here
		/// moves a window.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Record(text);
			Push(new Vector2(clientRect.x, clientRect.y), clientRect.width);
			int count = areas.Count;
			try
			{
				func(id);
			}
			finally
			{
				while (areas.Count >= count)
					Pop();
			}
			return clientRect;
		}

		public static void BeginGroup(Rect position) { Push(Top.origin + new Vector2(position.x, position.y), position.width); }
		public static void EndGroup() { Pop(); }

		/// <summary>
		/// Both methods have empty bodies, so named controls never take keyboard focus here, unlike
		/// Unity.
		/// </summary>
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }
	}

	public sealed class GUILayoutOption
	{
		internal readonly bool width;
		internal readonly float value;

		internal GUILayoutOption(bool width, float value)
		{
			this.width = width;
			this.value = value;
		}
	}

	// Without a layout pass: every control takes the next row of the current area (or screen),
	// as wide as the area and 20 pixels high unless a style or option says otherwise.
	public static class GUILayout
	{
		static Rect Next(GUIStyle style, GUILayoutOption[] options)
		{
			GUI.Area area = GUI.Top;
			float w = style != null && style.fixedWidth > 0f ? style.fixedWidth : area.width;
			float h = style != null && style.fixedHeight > 0f ? style.fixedHeight : 20f;
			foreach (GUILayoutOption o in options)
			{
				if (o.width)
					w = o.value;
				else
					h = o.value;
			}
			Rect r = new Rect(0f, area.y, w, h);
			area.y += h;
			return r;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(true, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(false, height); }

		public static void Label(string text, params GUILayoutOption[] options) { Label(text, GUI.skin.label, options); }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			Next(style, options);
		}

		public static void Box(string text, params GUILayoutOption[] options) { Box(text, GUI.skin.box, options); }

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			Next(style, options);
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, GUI.skin.button, options); }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			return GUI.Clicked(Next(style, options));
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return Toggle(value, text, GUI.skin.toggle, options); }

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			return GUI.Clicked(Next(style, options)) ? !value : value;
		}

		public static void Space(float pixels) { GUI.Top.y += pixels; }

		public static void BeginArea(Rect screenRect) { BeginArea(screenRect, "", GUIStyle.none); }
		public static void BeginArea(Rect screenRect, string text) { BeginArea(screenRect, text, GUIStyle.none); }

		public static void BeginArea(Rect screenRect, string text, GUIStyle style)
		{
			GUI.Record(text);
			GUI.Push(GUI.Top.origin + new Vector2(screenRect.x, screenRect.y), screenRect.width);
		}

		public static void EndArea() { GUI.Pop(); }
	}
}
