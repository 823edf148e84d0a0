using System;
using UnityEngine;

/// <summary>
/// The engine's part: registers the scenes, loads the first one and plays the player's commands,
/// one a line from standard input, until the input ends.
/// </summary>
public static class Program
{
    static void Main()
    {
        Scenes.Register();
        Engine.LoadFirstScene();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
    }
}
