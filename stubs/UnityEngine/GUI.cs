// Stands in for the Unity engine's immediate-mode GUI and its value types. There is no renderer:
// the GUI calls of a frame are recorded, and a button answers the frame's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// The min edges are inside, the max edges outside.
		/// </summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			return $"({x}, {y}, {width}, {height})";
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	/// <summary>
	/// A blank placeholder: no pixels, only the name it was given.
	/// </summary>
	public class Texture2D
	{
		public string name;
	}

	public class Font
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
	}

	public static class GUI
	{
		/// <summary>
		/// The frame's click, in GUI pixels from the top-left; the first button under it takes it.
		/// </summary>
		public static Vector2? click;
		public static readonly List<string> calls = new List<string>();

		public static void Label(Rect position, string text, GUIStyle style)
		{
			calls.Add($"Label {position} {text}");
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			calls.Add($"DrawTexture {position} {image?.name}");
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			calls.Add($"Button {position} {text}{style.normal.background?.name}");
			if (click == null || !position.Contains(click.Value))
			{
				return false;
			}
			click = null;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text
	{
	}
}
