using UnityEngine;

/// <summary>
/// Receives an avatar texture once it is loaded.
/// </summary>
public delegate void GetUserAvatarResult(Texture avatar);
