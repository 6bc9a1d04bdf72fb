using UnityEngine;

/// <summary>
/// Singleton for a component that lives on a scene object: the instance is the first live
/// component of type T, remembered once found.
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    /// <summary>
    /// Returns the live instance, or null when no object carries a T, so callers can skip work
    /// (for example during shutdown) without creating one.
    /// </summary>
    public static T DoesInstanceExist()
    {
        if (_instance == null)
        {
            _instance = Object.FindObjectOfType<T>();
        }
        return _instance;
    }
}
