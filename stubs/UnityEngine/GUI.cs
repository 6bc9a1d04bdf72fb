// Stands in for the Unity engine: the immediate-mode GUI that OnGUI draws with. Nothing calls OnGUI
// here (there is no screen to draw on), so drawing does nothing.
namespace UnityEngine {
	public enum TextAnchor {
		UpperLeft = 0
	}

	public class GUIStyleState {
		public Color textColor { get; set; }
	}

	public class GUIStyle {
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public static class GUI {
		public static void Box(Rect position, string text) {
		}

		public static void Label(Rect position, string text, GUIStyle style) {
		}
	}

	/// <summary>Hears the game's sounds; there is no sound here.</summary>
	public sealed class AudioListener : Behaviour {
	}
}
