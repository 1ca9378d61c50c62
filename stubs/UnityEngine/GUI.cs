// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Nothing is rendered:
// every label and button is recorded with its screen rect for the host to print, groups and
// scroll views translate and clip, and a button answers the mouse as Unity's does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A label or button drawn in the last frame: screen rect, text, texture and style names.</summary>
	public class GUIRecord
	{
		public Rect rect;
		public string text, texture, style;
		public bool button, enabled;
		public float alpha;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true;
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin;
		static readonly Stack<Rect[]> groups = new Stack<Rect[]>();
		// The origin of the rects inside the current group, and what of the screen it shows.
		static Rect origin, clip;

		/// <summary>Setting it to null gives back the default skin.</summary>
		public static GUISkin skin
		{
			get { return currentSkin ?? defaultSkin; }
			set { currentSkin = value; }
		}

		/// <summary>Each behaviour's OnGUI starts with a white colour, enabled controls, the default skin and its own depth.</summary>
		internal static void Begin(int behaviourDepth)
		{
			color = Color.white;
			enabled = true;
			currentSkin = null;
			depth = behaviourDepth;
			groups.Clear();
			origin = new Rect(0, 0, 0, 0);
			clip = new Rect(0, 0, Screen.width, Screen.height);
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw(position, text, null, style, false); }
		public static void Label(Rect position, Texture image) { Draw(position, "", image, null, false); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Draw(position, "", image, style, false); }

		/// <summary>True in the frame that the mouse is released inside the button after it went down there (GUI y counts down from the top).</summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Draw(position, text, null, style, true); }

		public static void BeginGroup(Rect position) { Push(position, Vector2.zero); }
		public static void EndGroup() { Rect[] saved = groups.Pop(); origin = saved[0]; clip = saved[1]; }

		/// <summary>The scroll position is kept inside the view rect, as Unity does.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition.x = Math.Max(0, Math.Min(scrollPosition.x, viewRect.width - position.width));
			scrollPosition.y = Math.Max(0, Math.Min(scrollPosition.y, viewRect.height - position.height));
			Push(position, scrollPosition);
			return scrollPosition;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return BeginScrollView(position, scrollPosition, viewRect);
		}

		public static void EndScrollView() { EndGroup(); }

		static void Push(Rect position, Vector2 scroll)
		{
			groups.Push(new Rect[] { origin, clip });
			Rect screen = ToScreen(position);
			clip = Intersect(clip, screen);
			origin = new Rect(screen.x - scroll.x, screen.y - scroll.y, 0, 0);
		}

		static Rect ToScreen(Rect rect) { return new Rect(origin.x + rect.x, origin.y + rect.y, rect.width, rect.height); }

		static Rect Intersect(Rect a, Rect b)
		{
			float x = Math.Max(a.x, b.x), y = Math.Max(a.y, b.y);
			return new Rect(x, y, Math.Min(a.x + a.width, b.x + b.width) - x, Math.Min(a.y + a.height, b.y + b.height) - y);
		}

		static bool Draw(Rect position, string text, Texture image, GUIStyle style, bool button)
		{
			Rect screen = ToScreen(position);
			Rect visible = Intersect(screen, clip);
			if (visible.width <= 0 || visible.height <= 0) return false;
			Texture texture = image ?? (style == null ? null : style.normal.background);
			Engine.drawn.Add(new GUIRecord { rect = screen, text = text ?? "", texture = texture == null ? null : texture.name,
				style = style == null ? null : style.name, button = button, enabled = enabled, alpha = color.a });
			if (!button || !enabled || Engine.clickTaken || !Input.GetMouseButtonUp(0)) return false;
			if (!Under(visible, Input.mousePosition) || !Under(visible, Input.pressPosition)) return false;
			Engine.clickTaken = true;
			return true;
		}

		/// <summary>Whether the mouse point (y up) lies in the GUI rect (y down).</summary>
		static bool Under(Rect rect, Vector3 mouse) { return rect.Contains(new Vector2(mouse.x, Screen.height - mouse.y)); }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	/// <summary>Text is measured with a fixed character width and line height, wrapped at the width given.</summary>
	public class GUIStyle
	{
		public const int CharacterWidth = 8, LineHeight = 20;
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;
		public bool wordWrap;
		public RectOffset padding = new RectOffset();

		public float CalcHeight(GUIContent content, float width)
		{
			int perLine = Math.Max(1, (int)((width - padding.left - padding.right) / CharacterWidth));
			int lines = 0;
			foreach (string line in (content.text ?? "").Split('\n', '\r'))
			{
				int length = 0;
				lines++;
				foreach (string word in line.Split(' '))
				{
					if (length > 0 && length + 1 + word.Length > perLine)
					{
						lines++;
						length = word.Length;
					}
					else length += (length > 0 ? 1 : 0) + word.Length;
				}
			}
			return lines * LineHeight + padding.top + padding.bottom;
		}

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n', '\r');
			return new Vector2(lines.Max(l => l.Length) * CharacterWidth + padding.left + padding.right,
				lines.Length * LineHeight + padding.top + padding.bottom);
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle { name = "label" };
	}
}
