using UnityEngine;

/// <summary>
/// Reads a scene object's transform.
/// </summary>
public static class GameObjectGetter
{
    public static Vector3 getScale(this Component component)
    {
        return component.transform.localScale;
    }
}
