// Stand-in for LitJSON: the game's scripts import LitJson and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace LitJson
{
    internal static class NamespaceMarker { }
}
