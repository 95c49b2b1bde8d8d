using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Program.Tests
{
    /// <summary>
    /// Runs the player (PlayerRun) against the game server stand-in (stubs/GameServer), started in
    /// the test process on free ports with a replies folder made of Replies/Base and then
    /// Replies/&lt;job&gt; (a job's file replaces the base file of the same path). The stand-ins'
    /// settings point the game connection (STANDIN_GAME_SERVER) and the game's web hosts
    /// (UNITY_STANDIN_HOSTS) at it.
    /// </summary>
    public sealed class GameRun
    {
        /// <summary>The account and password that the log-in script types.</summary>
        public const string Account = "tester";
        public const string Password = "secret";

        /// <summary>The web hosts of the game that the web stand-in answers.</summary>
        private static readonly string[] WebHosts = { "api.game-portal.example", "notice.gamehost.example", "notice-cdn.example", "updates.example" };

        /// <summary>
        /// From the start to the SelectRole screen, as a player: "Start Game" opens the login panel;
        /// the account and password are typed, and Return at the end of the password runs the web
        /// region check (Auth/CheckInLand, answered from Replies/Base/web) and logs in (1002). Ends
        /// on SelectRole with nothing focused.
        /// </summary>
        public static readonly string[] LogIn =
        {
            "wait 3", "Return", "wait 0.5",
            "Return", "text " + Account, "Return",
            "RightArrow", "Return", "text " + Password, "Return", "wait 2",
        };

        /// <summary>
        /// LogIn, then on SelectRole: RightArrow to the role list (spoken with the selected role), Up
        /// into it, Up to choose the role (focus moves to "Enter the game"), Up to enter (1014 and the
        /// entry requests, 2530 enter map). Ends in MyWorld with nothing focused: the next RightArrow
        /// speaks "Dialogue Button...".
        /// </summary>
        public static readonly string[] EnterWorld = LogIn.Concat(new[]
        {
            "RightArrow", "UpArrow", "UpArrow", "UpArrow", "wait 4",
        }).ToArray();

        private GameRun(PlayerRun player, List<GameServer.Request> received, string serverLog)
        {
            Player = player;
            Received = received;
            ServerLog = serverLog;
        }

        /// <summary>The player's run: Said, Output, Errors, RunFolder.</summary>
        public PlayerRun Player { get; }

        /// <summary>The spoken texts in order.</summary>
        public IReadOnlyList<string> Said => Player.Said;

        /// <summary>The requests the server received (game actions and web calls), oldest first.</summary>
        public List<GameServer.Request> Received { get; }

        /// <summary>What the server printed: each request with its fields.</summary>
        public string ServerLog { get; }

        /// <summary>The received requests of one action id.</summary>
        public List<GameServer.Request> Requests(int actionId)
        {
            return Received.Where(r => r.ActionId == actionId).ToList();
        }

        /// <summary>For editReplies: lays the files of Replies/<paramref name="folder"/> into the
        /// assembled folder (over its files, or, with overwrite false, only where it has none).</summary>
        public static Action<string> LayOver(string folder, bool overwrite = true)
        {
            return dir =>
            {
                foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Replies", folder)))
                {
                    if (overwrite || !File.Exists(Path.Combine(dir, Path.GetFileName(file))))
                    {
                        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
                    }
                }
            };
        }

        /// <summary>
        /// Starts the server, runs the player with the script (game argument -scu), stops the
        /// server. job: the folder under Replies whose files are laid over Base; editReplies: a
        /// last change to the assembled folder (e.g. delete a reply to take the error path);
        /// checkUpdate: run without -scu, so the update check asks the web stand-in
        /// (updates.example); environment: more variables for the player (e.g. LC_ALL); serverStarted:
        /// called with the started server before the player starts (e.g. SetPaymentAnswer).
        /// </summary>
        public static GameRun Run(IEnumerable<string> script, string job = null, Action<string> editReplies = null, string runFolder = null, bool checkUpdate = false, IDictionary<string, string> environment = null, Action<GameServer> serverStarted = null)
        {
            string replies = Directory.CreateTempSubdirectory("replies-").FullName;
            try
            {
                string source = Path.Combine(AppContext.BaseDirectory, "Replies");
                CopyTree(Path.Combine(source, "Base"), replies);
                if (job != null)
                {
                    CopyTree(Path.Combine(source, job), replies);
                }
                editReplies?.Invoke(replies);
                int gamePort = FreePort();
                int webPort = FreePort();
                while (webPort == gamePort)
                {
                    webPort = FreePort();
                }
                StringWriter log = new StringWriter();
                GameServer server = new GameServer { Output = log };
                server.Start(gamePort, webPort, replies);
                try
                {
                    serverStarted?.Invoke(server);
                    Dictionary<string, string> variables = new Dictionary<string, string>(environment ?? new Dictionary<string, string>())
                    {
                        ["STANDIN_GAME_SERVER"] = "127.0.0.1:" + gamePort,
                        ["UNITY_STANDIN_HOSTS"] = string.Join(",", WebHosts.Select(h => h + "=127.0.0.1:" + webPort)),
                    };
                    PlayerRun player = PlayerRun.Run(checkUpdate ? new string[0] : new[] { "-scu" }, script, runFolder, variables);
                    lock (log)
                    {
                        return new GameRun(player, server.Received, log.ToString());
                    }
                }
                finally
                {
                    server.Stop();
                }
            }
            finally
            {
                Directory.Delete(replies, true);
            }
        }

        private static void CopyTree(string from, string to)
        {
            if (!Directory.Exists(from))
            {
                throw new DirectoryNotFoundException("No replies folder " + from);
            }
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
