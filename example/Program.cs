using System;
using UnityEngine;

// Plays Unity's part: loads Splash, then takes the player's input as lines on standard input.
public static class Program
{
    public static void Main()
    {
        Commands.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim() == "quit") return;
            else Commands.Run(line);
        Host.Run(3);
    }
}
