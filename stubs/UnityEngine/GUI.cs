// A stand-in for the Unity engine (not Unity itself): immediate-mode GUI. Draws are recorded, with their
// rects (origin top-left), as the frame's picture in the Repaint pass.
using System.Globalization;

namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture2D image) { Draw("texture " + image.name, position); }
		public static void Label(Rect position, string text) { Draw("label \"" + text + "\"", position); }

		// True once, in the frame where Fire1 is released inside the rect.
		public static bool Button(Rect position, string text) {
			Draw("button \"" + text + "\"", position);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return !Engine.repaint && !Engine.fire1 && Engine.fire1Before
				&& x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}

		static void Draw(string what, Rect position) {
			if (Engine.repaint) Engine.picture.Add(what + " " + position + (color.a < 1 ? " alpha " + color.a.ToString("F2", CultureInfo.InvariantCulture) : ""));
		}
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public TextAnchor alignment;
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}
}
