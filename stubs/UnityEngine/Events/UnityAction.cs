// Stands in for the Unity engine: the UnityEngine.Events delegates that SceneManager's events take.
namespace UnityEngine.Events {
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
