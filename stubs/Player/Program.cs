// Stand-in for the Unity player executable (the engine's host program): it maps the game's native
// plug-in names to the stand-in libraries, builds the first scene (Main.txt beside this file),
// then runs frames at a steady rate, feeding them the lines of standard input (InputScript.cs).
// Spoken text is printed by the speech stand-in as "say: <text>" on standard output; Debug.Log
// goes to standard error. The program's arguments are the game's own (Environment.GetCommandLineArgs,
// e.g. -scu).
//
// The run folder is the current directory: the game writes music/, localization.txt, setting.ini,
// ErrorShot/ and the PlayerPrefs file there. StreamingAssets/ is the repository's.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.StandIn;

internal static class Program
{
    /// <summary>Seconds per frame: 50 frames a second, paced by the wall clock, since the game
    /// waits on real sockets and web requests.</summary>
    private const float FrameTime = 0.02f;

    /// <summary>How long a quit asked by the script may take before the player ends anyway (the
    /// game cancels a quit it wants confirmed).</summary>
    private const float QuitGrace = 3f;

    private static int Main()
    {
        string repo = RepoRoot();
        NativePlugins.Map(Path.Combine(repo, "stubs", "Native", "build"), typeof(GameEnvironment).Assembly, typeof(Program).Assembly);

        // Application.dataPath is the data folder inside the run folder, given relative: the game
        // takes its parent as the game root and turns it into a Windows path (GameRootPath), and
        // relative that parent is the current directory, as the executable's folder on Windows.
        string run = Directory.GetCurrentDirectory();
        Engine.SetPaths("Game_Data", Path.Combine(repo, "StreamingAssets"), run);
        // STANDIN_FIRST_SCENE names another listing of the first scene: a variant with other
        // start-up settings (e.g. GameEnvironment's globalSettings), as another build of the game.
        Engine.LoadScene(Environment.GetEnvironmentVariable("STANDIN_FIRST_SCENE") ?? Path.Combine(repo, "stubs", "Player", "Main.txt"));

        InputScript script = new InputScript(Console.In);
        Stopwatch clock = Stopwatch.StartNew();
        float quitAt = float.MaxValue;
        for (long frame = 1; !Engine.HasQuit && UnityEngine.Time.time < quitAt + QuitGrace; frame++)
        {
            if (script.Step() && quitAt == float.MaxValue)
            {
                quitAt = UnityEngine.Time.time;
                UnityEngine.Application.Quit();
            }
            Engine.RunFrame(FrameTime);
            long ahead = (long)(frame * FrameTime * 1000) - clock.ElapsedMilliseconds;
            if (ahead > 0)
            {
                Thread.Sleep((int)ahead);
            }
        }
        Console.Out.Flush();
        // The game's network threads must not keep the process alive.
        Environment.Exit(0);
        return 0;
    }

    /// <summary>The repository root recorded at build time, or the nearest folder above the
    /// program that holds Program.sln.</summary>
    private static string RepoRoot()
    {
        string root = typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(a => a.Key == "RepoRoot")?.Value;
        for (string dir = AppContext.BaseDirectory; (root == null || !Directory.Exists(root)) && dir != null; dir = Path.GetDirectoryName(dir))
        {
            if (File.Exists(Path.Combine(dir, "Program.sln")))
            {
                root = dir;
            }
        }
        return root;
    }
}
