// Stand-in for ShareSDK for Unity (Mob): the game's scripts import cn.sharesdk.unity3d and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace cn.sharesdk.unity3d
{
    internal static class NamespaceMarker { }
}
