// Stand-in for the UCameraEffect camera image-effect package: the game's test screen imports
// UCameraEffect and uses nothing from it, so only the namespace is declared (with an internal marker,
// as a namespace exists for another assembly only if it holds a type).
namespace UCameraEffect
{
    internal static class NamespaceMarker { }
}
