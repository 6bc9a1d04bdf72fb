// Stand-in for Best HTTP (namespace BestHTTP): only HTTPManager's logger, whose level the game sets.
// The game sends its requests through its own GameHTTP layer.
namespace BestHTTP.Logger
{
    public enum Loglevels : byte { All, Error, None }

    public interface ILogger
    {
        Loglevels Level { get; set; }
    }

    public class DefaultLogger : ILogger
    {
        public Loglevels Level { get; set; }
    }
}

namespace BestHTTP
{
    public static class HTTPManager
    {
        static readonly global::BestHTTP.Logger.ILogger logger = new global::BestHTTP.Logger.DefaultLogger { Level = global::BestHTTP.Logger.Loglevels.Error };

        public static global::BestHTTP.Logger.ILogger Logger
        {
            get { return logger; }
        }
    }
}

namespace BestHTTP.JSON
{
    internal static class NamespaceMarker { }
}

namespace BestHTTP.SocketIO
{
    internal static class NamespaceMarker { }
}
