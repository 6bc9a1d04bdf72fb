// Stand-in for the SFSocketIO socket.io client: the game's scripts import SFSocketIO and use nothing from it,
// so only the namespace is declared (with an internal marker, as a namespace
// exists for another assembly only if it holds a type).
namespace SFSocketIO
{
    internal static class NamespaceMarker { }
}
