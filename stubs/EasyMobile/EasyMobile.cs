// Stand-in for Easy Mobile (SgLib Games): the game's scripts import EasyMobile and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace EasyMobile
{
    internal static class NamespaceMarker { }
}
