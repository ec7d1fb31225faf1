// Stand-in for the engine's immediate-mode GUI (namespace UnityEngine): nothing is drawn; the
// frame's draws (texture name or label text, with the Rect) are kept for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin
	{
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style))
				styles[styleName] = style = new GUIStyle();
			return style;
		}
	}

	public static class GUI
	{
		/// <summary>
		/// The last frame's draws, in order.
		/// </summary>
		public static readonly List<string> draws = new List<string>();

		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin = new GUISkin();

		public static void DrawTexture(Rect position, Texture image)
		{
			draws.Add("texture " + (image == null ? "none" : image.name) + " " + position);
		}

		public static void Label(Rect position, string text)
		{
			draws.Add("label " + text + " " + position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}
	}
}
