using UnityEngine;

/// <summary>
/// Writes a scene object's transform.
/// </summary>
public static class GameObjectSetter
{
    public static void setScale(this Component component, Vector3 scale)
    {
        component.transform.localScale = scale;
    }

    /// <summary>
    /// Sets only the x scale, e.g. -1 to mirror a character.
    /// </summary>
    public static void setScaleX(this Component component, float scaleX)
    {
        Vector3 scale = component.transform.localScale;
        scale.x = scaleX;
        component.transform.localScale = scale;
    }
}
