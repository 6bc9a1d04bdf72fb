// Stand-in for SimpleJSON: the game's scripts import SimpleJSON and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace SimpleJSON
{
    internal static class NamespaceMarker { }
}
