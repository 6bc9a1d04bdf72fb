using UnityEngine;

/// <summary>
/// The scene's recycling object; the live one is reachable through instance from its Awake
/// until the scene clears it.
/// </summary>
public class TrashMan : MonoBehaviour
{
    public static TrashMan instance;

    private void Awake()
    {
        instance = this;
    }
}
