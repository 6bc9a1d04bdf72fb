// Stand-in for the More.Json library: the game's scripts import More.Json and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace More.Json
{
    internal static class NamespaceMarker { }
}
