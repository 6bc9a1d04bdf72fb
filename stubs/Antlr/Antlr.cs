// Stand-in for ANTLR 3 runtime for C#: the game's scripts import Antlr.Runtime.Collections and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace Antlr.Runtime.Collections
{
    internal static class NamespaceMarker { }
}
