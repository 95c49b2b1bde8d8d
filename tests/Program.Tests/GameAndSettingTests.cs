using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

namespace Program.Tests
{
    /// <summary>Mini-games, settings and help.</summary>
    public class GameAndSettingTests
    {
        /// <summary>EnterWorld, then F3 (Setting), RightArrow <paramref name="button"/> times along
        /// Setting's main menu and UpArrow on it, then the keys.</summary>
        private static IEnumerable<string> FromSetting(int button, params string[] keys)
        {
            return GameRun.EnterWorld.Concat(new[] { "F3", "wait 1" }).Concat(Enumerable.Repeat("RightArrow", button))
                .Concat(new[] { "UpArrow", "wait 1" }).Concat(keys);
        }

        /// <summary>Job 67: F3 opens Setting; Check Delay pings (1038) and speaks the delay; hiding
        /// players but the team sends 2599 (screen mode 1, map 1); Log Out sends 2107 and returns to
        /// Login.</summary>
        [Fact]
        public void SettingPingsHidesPlayersAndLogsOut()
        {
            GameRun run = GameRun.Run(FromSetting(9,
                "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow",
                "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "UpArrow", "wait 1.5", "DownArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 3"), job: "Settings");

            Assert.Single(run.Requests(1038));
            Assert.Contains(run.Said, s => s.StartsWith("Delay ") && s.EndsWith(" ms"));
            Assert.Equal(new byte[] { 1, 1 }, Assert.Single(run.Requests(2599)).Binary);
            Assert.Contains("Blocked surrounding players except team", run.Said);
            Assert.Single(run.Requests(2107));
            Assert.Equal("Start Game Button", run.Said.Last(s => s.EndsWith("Button")));
        }

        /// <summary>Job 68: Setting, Sound Settings, TTS Settings opens TtsSetting with the voice of
        /// the speech library; choosing the second voice sets it there, so TtsSetting opened again
        /// names it.</summary>
        [Fact]
        public void TtsSettingChoosesTheVoice()
        {
            GameRun run = GameRun.Run(FromSetting(2,
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "UpArrow", "RightArrow", "UpArrow", "wait 0.3",
                "DownArrow", "DownArrow", "wait 0.5", "UpArrow", "wait 1", "RightArrow", "RightArrow"));

            Assert.Equal(new[] { "Voice library selection, current Stand-in Voice 1", "Voice library selection, current Stand-in Voice 2" },
                run.Said.Where(s => s.StartsWith("Voice library selection")).Distinct());
        }

        /// <summary>Text replacement (B3): a rule of localization.txt in the game folder changes
        /// what is spoken ("Function Settings&gt;Game Options"), and so does a rule with parameters
        /// whose words differ from the text in letter case only; Setting's "Enable Text Replacement"
        /// turned off speaks the text as it is.</summary>
        [Fact]
        public void TextReplacementRuleChangesSpeechUntilTurnedOff()
        {
            string folder = Directory.CreateTempSubdirectory("player-run-").FullName;
            File.WriteAllText(Path.Combine(folder, "localization.txt"), "Function Settings>Game Options\r\n{what} sound alert {rest}={rest} for {what} sound alerts\r\n");
            GameRun run = GameRun.Run(FromSetting(1,
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.3",
                "DownArrow", "LeftArrow"), runFolder: folder);

            Assert.Equal("Game Options. Settings for game operation mode", run.Said.First(s => s.EndsWith("operation mode")));
            Assert.Contains("Settings for Chat sound alerts", run.Said);
            Assert.Equal("Function Settings. Settings for game operation mode", run.Said.Last(s => s.EndsWith("operation mode")));
        }

        /// <summary>Error report (B9): with the first scene's settings asking for uploads
        /// (GlobalSettings.errorReportType upload), an error the game logs (a duel dealt 11 cards,
        /// push 3501) reaches the web's game/ClientLog/upload with the role in its title.</summary>
        [Fact]
        public void LoggedErrorIsUploaded()
        {
            string scene = Path.Combine(Directory.CreateTempSubdirectory("scene-").FullName, "Main.txt");
            File.WriteAllText(scene, File.ReadAllText(Path.Combine(RepoRoot(), "stubs", "Player", "Main.txt"))
                .Replace("GameEnvironment: GameEnvironment\n", "GameEnvironment: GameEnvironment(globalSettings.errorReportType=upload)\n"));
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 2" }), job: "ErrorReport",
                editReplies: dir => File.AppendAllText(Path.Combine(dir, "2530.txt"), "\n" + File.ReadAllText(Path.Combine(dir, "enter-push.txt"))),
                environment: new Dictionary<string, string> { ["STANDIN_FIRST_SCENE"] = scene });

            GameServer.Request upload = Assert.Single(run.Received, r => r.Path == "game/ClientLog/upload" && r.Body.Contains("摸牌后数量超过了10"));
            Assert.Contains("LyBugReport_tester_1001_Lanfeng_", upload.Body);
        }

        /// <summary>The repository root: two folders above this source file.</summary>
        private static string RepoRoot([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
        }

        /// <summary>Job 69: Setting's Help lists the root topics of GameHelp_JY (Back at the top stays
        /// there); a topic without text opens its children, whose text is spoken by paragraph. Notice
        /// lists "Latest notice" and the lines of the web history, and speaks the English part of the
        /// chosen notice.</summary>
        [Fact]
        public void HelpTopicsAndNoticesAreSpoken()
        {
            GameRun run = GameRun.Run(FromSetting(7, "DownArrow", "wait 0.5",
                "UpArrow", "wait 0.5", "UpArrow", "wait 0.5", "RightArrow", "DownArrow", "DownArrow", "DownArrow", "wait 0.5",
                "F3", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "LeftArrow", "UpArrow", "wait 0.5", "DownArrow", "RightArrow", "UpArrow", "wait 0.5"), job: "Help");

            Assert.Contains("Basic controls", run.Said);
            Assert.Contains("Left and right move the focus. Up activates.", run.Said);
            Assert.Contains("Up activates.", run.Said);
            Assert.Contains("Latest notice", run.Said);
            Assert.Contains("New version is live.", run.Said);
            Assert.Contains("The spring festival event has begun.", run.Said);
            Assert.Contains(run.Received, r => r.Path == "lyxl2/Win/spring2024.txt");
            Assert.DoesNotContain("HelpData", run.Player.Errors);
        }

        /// <summary>Job 70: Setting's Feedback asks the bank password (1032), then sends the typed
        /// feedback to the guestbook (web game/GuestBook/Add). Opened again (no password now), My
        /// Feedback speaks the list with its new-reply mark, and a thread speaks the support reply.</summary>
        [Fact]
        public void FeedbackIsSubmittedAndRepliesAreRead()
        {
            GameRun run = GameRun.Run(FromSetting(10,
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 1.5",
                "RightArrow", "Return", "text The chess table never answers my moves.", "Return", "RightArrow", "UpArrow", "wait 1",
                "F3", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "UpArrow", "wait 1", "UpArrow", "RightArrow"), job: "Feedback");

            Assert.Single(run.Requests(1032));
            GameServer.Request add = Assert.Single(run.Received, r => r.Path == "game/GuestBook/Add");
            Assert.Contains("Content=The+chess+table+never+answers+my+moves.", add.Body);
            Assert.Contains("Feedback submitted", run.Said);
            Assert.Contains("New reply, The teleport button skips my map. Created at: 2024-04-29 15:06, click to view reply", run.Said);
            Assert.Contains("Support Reply: Thanks, it is fixed in the next version. Time: 2024-04-29 17:53", run.Said);
        }
    }
}
