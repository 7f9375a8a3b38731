// Stand-in for Unity's immediate-mode GUI (UnityEngine is not here): nothing is drawn; each call is
// recorded with its absolute rectangle, text and style so the host can show what is on screen, and
// a button reports a press that began on it and ends inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	[System.Serializable]
	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public RectOffset padding = new RectOffset();
	}

	/// <summary>One thing drawn in a frame: its kind, absolute rectangle, text and style or texture name.</summary>
	public class GUIItem
	{
		public string kind;
		public Rect rect;
		public string text;
		public string style;

		public override string ToString()
		{
			return kind + " [" + rect.x.ToString("0") + "," + rect.y.ToString("0") + " " + rect.width.ToString("0") + "x" + rect.height.ToString("0") + "] \"" + text + "\" " + style;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal static List<GUIItem> drawn = new List<GUIItem>();
		static Vector2 offset;
		static bool tapUsed;
		static int buttonCount, hotButton = -1;
		static int windowDepth;
		static List<Rect> windows = new List<Rect>(), lastWindows = new List<Rect>();

		internal static void BeginFrame()
		{
			drawn = new List<GUIItem>();
			tapUsed = false;
			// Each pass starts outside any window, even when a script threw inside one last frame.
			offset = Vector2.zero;
			windowDepth = 0;
			buttonCount = 0;
			if (System.Array.Exists(Input.touches, t => t.phase == TouchPhase.Began)) hotButton = -1;
			lastWindows = windows;
			windows = new List<Rect>();
		}

		static Rect Record(string kind, Rect rect, string text, string style)
		{
			Rect absolute = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
			drawn.Add(new GUIItem { kind = kind, rect = absolute, text = text, style = style });
			return absolute;
		}

		static string Name(Object o) { return o == null ? "none" : o.name; }

		/// <summary>
		/// True in the frame in which a touch ends inside the button, when it began on the same button
		/// (buttons are told apart by the order they are drawn in, as Unity's control ids). The first
		/// button drawn under a touch takes it, and windows (as last drawn) cover the buttons outside them.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect absolute = Record("Button", position, text, style.name);
			int id = buttonCount++;
			foreach (Touch touch in Input.touches)
			{
				Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);
				if (tapUsed || !absolute.Contains(point) || (windowDepth == 0 && lastWindows.Exists(w => w.Contains(point)))) continue;
				if (touch.phase == TouchPhase.Began)
				{
					hotButton = id;
					tapUsed = true;
				}
				else if (touch.phase == TouchPhase.Ended && hotButton == id) return tapUsed = true;
			}
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style.name); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style.name); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, "", Name(image)); }

		/// <summary>Runs the window's function at once, with the window's origin as offset.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			windows.Add(Record("Window " + id, clientRect, text, style.name));
			Vector2 outer = offset;
			offset = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
			windowDepth++;
			func(id);
			windowDepth--;
			offset = outer;
			return clientRect;
		}

		public static void BringWindowToFront(int windowID) { }
	}
}
