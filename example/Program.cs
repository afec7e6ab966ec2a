using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the splash logo scene, then runs the typed commands until input ends or the
/// game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.WriteLine(Commands.Help);
        Scenes.Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
