// Stand-in for SuperScrollView for UGUI: the game's scripts import SuperScrollView and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace SuperScrollView
{
    internal static class NamespaceMarker { }
}
