// Stand-in for the DragonBones runtime for Unity: the game's scripts import DragonBones and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace DragonBones
{
    internal static class NamespaceMarker { }
}
