// Stand-in for RestClient for Unity (Proyecto26): the game's scripts import Proyecto26 and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace Proyecto26
{
    internal static class NamespaceMarker { }
}
