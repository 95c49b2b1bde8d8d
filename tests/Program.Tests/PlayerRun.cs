using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Program.Tests
{
    /// <summary>
    /// Runs the player (stubs/Player, built beside the tests) as a child process, the way the game
    /// is started, in a run folder of its own, with script lines on standard input (syntax at the
    /// top of stubs/Player/InputScript.cs). The input ends after the script, which quits the game.
    /// </summary>
    public sealed class PlayerRun
    {
        private const string SayPrefix = "say: ";

        private PlayerRun(string runFolder, string output, string errors)
        {
            RunFolder = runFolder;
            Output = output;
            Errors = errors;
            Said = output.Split('\n').Select(l => l.TrimEnd('\r'))
                .Where(l => l.StartsWith(SayPrefix)).Select(l => l.Substring(SayPrefix.Length)).ToList();
        }

        /// <summary>The run folder (the player's current directory): setting.ini, PlayerPrefs,
        /// music/ and the other files the game writes.</summary>
        public string RunFolder { get; }

        /// <summary>Standard output: the echoed script lines ("> line") and the spoken texts.</summary>
        public string Output { get; }

        /// <summary>Standard error: Debug.Log and the engine's messages.</summary>
        public string Errors { get; }

        /// <summary>The spoken texts in order, without the "say: " prefix.</summary>
        public IReadOnlyList<string> Said { get; }

        /// <summary>Runs the player with the game's arguments and the script. runFolder: an existing
        /// folder to run in (to keep the settings of an earlier run), else a new temporary one.
        /// environment: variables to add, e.g. UNITY_STANDIN_HOSTS for the web stand-in. The system
        /// language is English unless environment sets LC_ALL.</summary>
        public static PlayerRun Run(string[] args, IEnumerable<string> script, string runFolder = null,
            IDictionary<string, string> environment = null, int timeoutSeconds = 120)
        {
            runFolder = runFolder ?? Directory.CreateTempSubdirectory("player-run-").FullName;
            ProcessStartInfo info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                WorkingDirectory = runFolder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
            foreach (string arg in args)
            {
                info.ArgumentList.Add(arg);
            }
            info.Environment["LC_ALL"] = "en_US.UTF-8";
            foreach (KeyValuePair<string, string> pair in environment ?? new Dictionary<string, string>())
            {
                info.Environment[pair.Key] = pair.Value;
            }
            using (Process player = Process.Start(info))
            {
                var output = player.StandardOutput.ReadToEndAsync();
                var errors = player.StandardError.ReadToEndAsync();
                foreach (string line in script)
                {
                    player.StandardInput.WriteLine(line);
                }
                player.StandardInput.Close();
                if (!player.WaitForExit(timeoutSeconds * 1000))
                {
                    player.Kill(true);
                    throw new TimeoutException("The player did not end within " + timeoutSeconds + " s:\n" + output.Result + "\n" + errors.Result);
                }
                return new PlayerRun(runFolder, output.Result, errors.Result);
            }
        }
    }
}
