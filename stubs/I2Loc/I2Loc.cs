// Stand-in for I2 Localization: the game's scripts import I2.Loc and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace I2.Loc
{
    internal static class NamespaceMarker { }
}
