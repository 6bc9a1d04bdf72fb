// Stand-in for the Beautify image effect for Unity: the game's scripts import BeautifyEffect and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace BeautifyEffect
{
    internal static class NamespaceMarker { }
}
