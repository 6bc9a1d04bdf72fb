// Stand-in for JetBrains.Annotations: the game's scripts import JetBrains.Annotations and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace JetBrains.Annotations
{
    internal static class NamespaceMarker { }
}
