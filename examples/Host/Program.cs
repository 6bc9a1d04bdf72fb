// The start: plays the Unity player's part for the game's scripts (shared/DESIGN.md, "How the program starts").
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("Host: LoadingController is not in the build yet; see README.md for the files left out.");
        return 0;
    }
}
