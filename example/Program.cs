using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part for the title scene: builds it, runs frames at 60 a second, and takes
/// typed lines (Up, Down, Return, Escape, Backspace, or "wait N" seconds). After each line it
/// prints what the player would notice. It ends on quit or at the end of input.
/// </summary>
public static class Program
{
    private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
    {
        { "Up", KeyCode.UpArrow },
        { "Down", KeyCode.DownArrow },
        { "Return", KeyCode.Return },
        { "Escape", KeyCode.Escape },
        { "Backspace", KeyCode.Backspace },
    };

    public static void Main()
    {
        TitleScene scene = TitleScene.Build();
        EngineHost.Step();
        Console.WriteLine("Title screen. Type Up, Down, Return, Escape, Backspace or \"wait N\" (seconds).");
        Console.WriteLine(scene.Describe());
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                EngineHost.Run(seconds);
            }
            else if (keys.TryGetValue(line, out KeyCode key))
            {
                // A key counts for one frame; the second after it lets menus and loads finish.
                EngineHost.PressKey(key);
                EngineHost.Run(1f);
            }
            else
            {
                Console.WriteLine("Unknown input: " + line);
                continue;
            }
            Console.WriteLine(scene.Describe());
        }
    }
}
