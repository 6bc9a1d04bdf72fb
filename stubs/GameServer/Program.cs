// The game server's stand-in: the start of the program. Listens at --urls (default
// http://127.0.0.1:5180) with the game's web socket at /ws until stopped.
using System;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string url = "http://127.0.0.1:5180";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--urls")
                {
                    url = args[i + 1];
                }
            }
            GameServer server = GameServer.Start(url);
            Console.WriteLine("game server stand-in listening at " + server.SocketUrl);
            server.WaitForShutdown();
        }
    }
}
