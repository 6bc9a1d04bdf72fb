// Stand-in for UIWidgets for Unity: the game's scripts import UIWidgets and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace UIWidgets
{
    internal static class NamespaceMarker { }
}
