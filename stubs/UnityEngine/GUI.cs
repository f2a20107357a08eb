// A stand-in for the Unity engine, written from this project's calls: not the engine.
// Immediate-mode GUI: one pass a frame; each call is recorded for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class GUIStyleState
	{
		public Color textColor;
	}

	public sealed class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { font = other.font; alignment = other.alignment; normal.textColor = other.normal.textColor; }
	}

	public enum EventType { Repaint }

	// The one GUI pass a frame is the repaint.
	public sealed class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	// One recorded call: its kind, where, and its text or texture name.
	public struct GUICall
	{
		public string kind;
		public Rect rect;
		public string content;
		public override string ToString() { return kind + " " + rect + " " + content; }
	}

	public class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		public static GUISkin skin;
		static List<GUICall> calls = new List<GUICall>();
		// Hook for the host: the calls of the last frame's pass.
		public static List<GUICall> lastFrame = new List<GUICall>();

		internal static void Begin() { calls = new List<GUICall>(); color = new Color(1, 1, 1, 1); }
		internal static void End() { lastFrame = calls; }
		internal static void Reset() { calls = new List<GUICall>(); lastFrame = new List<GUICall>(); skin = null; }

		static void Record(string kind, Rect rect, string content)
		{
			calls.Add(new GUICall { kind = kind, rect = rect, content = content });
		}

		static string Name(Texture t) { return t == null ? "(none)" : t.name; }

		static bool Clicked(Rect rect)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && rect.Contains(new Vector3(m.x, Screen.height - m.y, 0));
		}

		public static bool Button(Rect rect, string text) { Record("Button", rect, text); return Clicked(rect); }
		public static bool Button(Rect rect, Texture image) { Record("Button", rect, Name(image)); return Clicked(rect); }
		public static bool Button(Rect rect, string text, GUIStyle style) { return Button(rect, text); }
		public static void Box(Rect rect, string text) { Record("Box", rect, text); }
		public static void Box(Rect rect, string text, GUIStyle style) { Box(rect, text); }
		public static void Box(Rect rect, Texture image) { Record("Box", rect, Name(image)); }
		public static void Box(Rect rect, Texture image, GUIStyle style) { Box(rect, image); }
		public static void Label(Rect rect, string text) { Record("Label", rect, text); }
		public static void Label(Rect rect, string text, GUIStyle style) { Label(rect, text); }
		public static void DrawTexture(Rect rect, Texture image) { Record("DrawTexture", rect, Name(image) + " alpha " + color.a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)); }
	}
}
