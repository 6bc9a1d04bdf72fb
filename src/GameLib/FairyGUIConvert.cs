using FairyGUI;
using UnityEngine;

/// <summary>
/// Moves points from the engine's world space into a UI object's coordinates.
/// </summary>
public static class FairyGUIConvert
{
    /// <summary>
    /// A world point in the space of obj's parent, where obj's xy lives: the UI's y axis points
    /// down, the world's up.
    /// </summary>
    public static Vector3 convertToNodeSpace(GObject obj, Vector3 worldPoint)
    {
        Vector2 screenPoint = new Vector2(worldPoint.x, -worldPoint.y);
        if (obj.parent == null)
        {
            return screenPoint;
        }
        return obj.parent.GlobalToLocal(screenPoint);
    }
}
