// Stands in for the Unity engine: Random, which two scripts name in a using alias; nothing is called on it.
namespace UnityEngine {
	public static class Random {
	}
}
