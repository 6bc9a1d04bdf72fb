// Stand-in for Anti-Cheat Toolkit (CodeStage) obscured types: the game's scripts import CodeStage.AntiCheat.ObscuredTypes and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal static class NamespaceMarker { }
}
