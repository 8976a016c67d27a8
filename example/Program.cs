/*
 * Parses a level name and a list of key steps, builds that level, and holds each step's keys for
 * that step's frames. After each step it prints one status line: the running frame count, the
 * player's position and velocity, the camera's x, the level's lives or hp, the number of active
 * shots and the loaded scene.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: builds one level as its scene would and plays keys through the engine stand-in's loop.
/// dotnet run --project example -- LEVEL STEP...   LEVEL: start, virus or rokeman; STEP: KEYS:FRAMES, e.g. D+J:40 or -:120
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // A missing or unknown level ends with exit code 2 before anything is built.
        if (args.Length == 0 || !new[] { "start", "virus", "rokeman" }.Contains(args[0]))
        {
            Console.Error.WriteLine("usage: LEVEL STEP...  (LEVEL: start, virus or rokeman; STEP: KEYS:FRAMES, e.g. D+J:40 or -:120)");
            return 2;
        }
        // The invariant culture keeps decimal points as dots in the printed numbers.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        GameControll game = null;
        RokeManControll hero = null;
        if (args[0] == "start") Levels.Title();
        if (args[0] == "virus") game = Levels.Virus();
        if (args[0] == "rokeman") hero = Levels.RokeMan();
        var frame = 0;
        foreach (var step in args.Skip(1))
        {
            var parts = step.Split(':');
            // A lone - holds no keys for the step. Otherwise names are split on + and parsed as
            // KeyCode, so D+J:40 holds D and J together for 40 frames. An unknown key name, or a
            // step without a colon, throws.
            var keys = parts[0] == "-" ? new KeyCode[0] : parts[0].Split('+').Select(k => Enum.Parse<KeyCode>(k)).ToArray();
            var frames = int.Parse(parts[1]);
            Levels.Hold(frames, keys);
            // The frame count is the total over all steps, so D:40 followed by -:120 prints frame
            // 40 and then frame 160.
            frame += frames;
            var player = GameObject.FindGameObjectWithTag("player");
            var camera = GameObject.FindGameObjectWithTag("MainCamera");
            var line = $"frame {frame}";
            if (player != null)
            {
                var p = player.transform.position;
                var v = player.GetComponent<Rigidbody2D>().velocity;
                line += $" player ({p.x:0.###}, {p.y:0.###}) velocity ({v.x:0.###}, {v.y:0.###})";
            }
            if (camera != null) line += $" camera {camera.transform.position.x:0.###}";
            if (game != null) line += $" lives {game.hp}";
            if (hero != null) line += $" hp {hero.hp}";
            // The scene name prints as - until something loads a scene.
            line += $" shots {GameObject.FindGameObjectsWithTag("bullet").Length} scene {SceneManager.GetActiveScene().name ?? "-"}";
            Console.WriteLine(line);
        }
        return 0;
    }
}
