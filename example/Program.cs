// The game's start: sets up the scenes in the Unity stand-in, then runs the commands typed on
// standard input until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Setup();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Run(line);
        }
        if (Engine.quit) Console.WriteLine("the game quit");
    }
}
