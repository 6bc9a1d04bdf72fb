// Stands in for the Unity engine: Input. There are no keys or touches here; the host's typed commands
// play the touch screen through the UI tree.
namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Escape = 27
	}

	public static class Input {
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKeyDown(KeyCode key) {
			return false;
		}
	}
}
