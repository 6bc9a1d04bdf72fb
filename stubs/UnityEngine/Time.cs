// Stands in for the Unity engine: Time, advanced by EngineHost.Step by a fixed frame time.
namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance(float frameTime) {
			frameCount++;
			unscaledDeltaTime = frameTime;
			realtimeSinceStartup += frameTime;
			deltaTime = frameTime * timeScale;
			time += deltaTime;
		}
	}
}
