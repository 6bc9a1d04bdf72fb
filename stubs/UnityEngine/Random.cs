// Stands in for the Unity engine: Random.
namespace UnityEngine {
	public static class Random {
		private static readonly System.Random rng = new System.Random();

		/// <summary>min inclusive, max exclusive.</summary>
		public static int Range(int min, int max) {
			return max > min ? rng.Next(min, max) : min;
		}

		/// <summary>min and max inclusive.</summary>
		public static float Range(float min, float max) {
			return min + (float)rng.NextDouble() * (max - min);
		}
	}
}
