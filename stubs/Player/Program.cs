// Stand-in for the Unity player: starts the game's scene and turns typed commands into frames and input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.WriteLine("Player: the engine stand-in is not in yet; nothing to run.");
        return 0;
    }
}
