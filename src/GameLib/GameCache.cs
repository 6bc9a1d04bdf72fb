using UnityEngine;

/// <summary>
/// The kinds of entries CacheManager keeps.
/// </summary>
public static class GameCache
{
    /// <summary>
    /// An avatar picture by its address; Texture stays null while no picture could be read
    /// from there.
    /// </summary>
    public sealed class AvatarTextureCacheObject
    {
        public Texture2D Texture { get; set; }
    }
}
