// Stands in for the Unity engine: Screen, a 750x1334 portrait phone screen.
namespace UnityEngine {
	public enum ScreenOrientation {
		Unknown = 0,
		Portrait = 1
	}

	public static class Screen {
		public static int width {
			get { return 750; }
		}

		public static int height {
			get { return 1334; }
		}

		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
	}
}
