// The start: plays the Unity player's part for the game's scripts (shared/DESIGN.md, "How the program
// starts"). It registers which controller each scene's object carries, starts the game server's stand-in
// when nothing listens at the configured address, loads scene 0 and runs frames, and reads typed commands:
//   tap <path>     taps a UI object by its path of names from GRoot ('/' between names); not one under a modal window
//   type <path> <text>  types text into the text input at path (no text: empties it)
//   screen         prints the visible UI tree
//   wait <frames>  lets frames pass
//   quit           ends
// With standard input closed it runs a fixed number of frames, prints the screen and exits 0.
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public static class Program
{
    const int FramesWithoutInput = 300;
    const int MillisecondsPerFrame = 10;

    public static int Main(string[] args)
    {
        EngineHost.RegisterScene((int)SceneName.LoadingScene, SceneName.LoadingScene.ToString(), typeof(LoadingController));
        EngineHost.RegisterScene((int)SceneName.EducationScene, SceneName.EducationScene.ToString(), typeof(FairyGUI.UIPanel), typeof(EducationController));
        EngineHost.RegisterScene((int)SceneName.TransitionScene, SceneName.TransitionScene.ToString(), typeof(TransitionController));
        EngineHost.RegisterScene((int)SceneName.BattleScene, SceneName.BattleScene.ToString(), typeof(FairyGUI.UIPanel), typeof(BattleControllor));

        CommonConfig.InitServerUrl();
        StartServerIfNoneListens(new Uri(CommonConfig.ServerUrl));

        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Run(30);

        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "tap":
                    FairyGUI.GObject target = words.Length > 1 ? FairyGUI.HostView.Find(words[1]) : null;
                    FairyGUI.Window modal = target == null ? null : FairyGUI.HostView.ModalAbove(target);
                    Console.WriteLine(modal != null ? "not tapped: under the modal window " + FairyGUI.HostView.Describe(modal)
                        : target != null && FairyGUI.HostView.Tap(words[1]) ? "tapped" : "no such object");
                    Run(1);
                    break;
                case "type":
                    string[] input = words.Length > 1 ? words[1].Split(' ', 2) : new string[0];
                    Console.WriteLine(input.Length > 0 && FairyGUI.HostView.Type(input[0], input.Length > 1 ? input[1] : string.Empty) ? "typed" : "no such input");
                    Run(1);
                    break;
                case "screen":
                    Console.WriteLine(FairyGUI.HostView.Dump());
                    break;
                case "wait":
                    Run(words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1);
                    break;
                case "quit":
                    EngineHost.RaiseApplicationQuit();
                    return 0;
                default:
                    Console.WriteLine("commands: tap <path> | type <path> <text> | screen | wait <frames> | quit");
                    break;
            }
        }
        if (!EngineHost.quitRequested)
        {
            Run(FramesWithoutInput);
            Console.WriteLine(FairyGUI.HostView.Dump());
        }
        EngineHost.RaiseApplicationQuit();
        return 0;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames && !EngineHost.quitRequested; i++)
        {
            EngineHost.Step();
            Thread.Sleep(MillisecondsPerFrame);
        }
    }

    static void StartServerIfNoneListens(Uri server)
    {
        try
        {
            using (var client = new TcpClient())
            {
                client.Connect(server.Host, server.Port);
                return;
            }
        }
        catch (SocketException)
        {
        }
        Console.WriteLine("Host: starting the game server's stand-in at " + server.Host + ":" + server.Port);
        GameServerStandIn.GameServer.Start("http://" + server.Host + ":" + server.Port);
    }
}
