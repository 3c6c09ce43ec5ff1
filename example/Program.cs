// The host's part, played in a console: it loads the menu and reads lines from standard input,
//   click X Y | down X Y | up | key NAME | wait SECONDS
// with X and Y measured in pixels from the top left of the screen. After each line it prints what
// the GUI drew in the last frame, and a line whenever a level is loaded.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        Frames(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            float X(int i) => float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "click": Engine.Press(X(1), X(2)); Frames(1); Engine.Release(); Frames(1); break;
                case "down": Engine.Press(X(1), X(2)); Frames(1); break;
                case "up": Engine.Release(); Frames(1); break;
                case "key": Engine.Key(Enum.Parse<KeyCode>(words[1])); Frames(1); break;
                case "wait": Frames((int)Math.Round(X(1) / 0.02f)); break;
                default: Console.WriteLine("? click X Y | down X Y | up | key NAME | wait SECONDS"); continue;
            }
            foreach (var drawn in Engine.drawn)
                Console.WriteLine("  " + drawn);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
            if (Time.timeSinceLevelLoad == 0)
                Console.WriteLine($"loaded level {Application.loadedLevel} \"{Application.loadedLevelName}\"");
        }
    }
}
