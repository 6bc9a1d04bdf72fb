using UnityEngine;

/// <summary>
/// Moves points from a scene object's own space into world space.
/// </summary>
public static class GameObjectConvert
{
    public static Vector3 convertToWorldSpace(Component component, Vector3 localPoint)
    {
        return component.transform.TransformPoint(localPoint);
    }
}
