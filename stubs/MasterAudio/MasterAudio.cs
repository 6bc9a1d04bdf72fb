// Stand-in for Master Audio (DarkTonic): the game's scripts import DarkTonic.MasterAudio and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace DarkTonic.MasterAudio
{
    internal static class NamespaceMarker { }
}
