using System;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs 9-12: the world screen, NPC dialogs, the mini-map and teleport; replies in
    /// Replies/World (map 1 with the Elder, NPC 19001, at 310, 300 and the player Qinglan nearby).</summary>
    public class WorldTests
    {
        /// <summary>The int at a byte offset of a request's raw block.</summary>
        private static int IntAt(GameServer.Request request, int offset)
        {
            return BitConverter.ToInt32(request.Binary, offset);
        }

        /// <summary>Job 9: the world screen speaks the role's states (1564), the nearby player of the
        /// server's list (2516, kept by the position sync 2500) and the map's lines (2531, 2529);
        /// choosing line 2 sends 2532 and the server's new place (2573) is spoken by X after a walk
        /// north with W (sent by 2500). C opens the NPC list of the map (2530); Up walks to the Elder,
        /// whose trigger sends its click (2519).</summary>
        [Fact]
        public void WorldSpeaksStatesPlayersLinesAndWalksToTheNpc()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.3", "DownArrow",
                "RightArrow", "RightArrow", "UpArrow", "wait 0.3", "DownArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "wait 0.3", "UpArrow", "wait 0.3", "UpArrow", "wait 1", "DownArrow",
                "hold W 1", "wait 0.3", "X", "wait 0.3", "C", "wait 0.3", "UpArrow", "wait 5",
            }), job: "World");

            Assert.Contains("Role statuses with 1 items: Double experience, Click to view details List, Total of 1 items", run.Said);
            // The minutes count down with the clock's minute, so they may have gone from 30 to 29.
            Assert.Contains(run.Said, s => s.StartsWith("Double experience Remaining time: 1 hours") && s.EndsWith("Battles give twice the experience"));
            Assert.Contains("Qinglan, 5 meters", run.Said);
            Assert.Contains("Line 2", run.Said);
            Assert.Equal("2", Assert.Single(run.Requests(2532)).Fields.Single(f => f.Key == "WorldLine").Value);
            Assert.Contains("300 ， 301", run.Said);
            Assert.Contains(run.Requests(2500), r => IntAt(r, 4) > 3005000);
            Assert.Contains("Elder, 10 meters, 310, 300", run.Said);
            GameServer.Request click = Assert.Single(run.Requests(2519));
            Assert.Equal(19001, BitConverter.ToInt16(click.Binary, 8));
            Assert.Equal(2, click.Binary[10]);
        }

        /// <summary>Job 9, the line change (Replies/MapLine over World): the Slayer of line 1 (NPC
        /// 2601, added by 2522 on entry) is on the map's NPC list; choosing line 2 (2532) takes the
        /// old line's NPCs off the map, so C then lists the Elder and no Slayer.</summary>
        [Fact]
        public void ChangingTheLineRemovesTheOldLinesNpcs()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", 21)).Concat(new[]
            {
                "wait 0.3", "UpArrow", "wait 0.3", "UpArrow", "wait 1", "DownArrow",
                "C", "wait 0.5", "RightArrow", "wait 0.3", "RightArrow", "wait 0.3",
            }), job: "World", editReplies: GameRun.LayOver("MapLine"));

            Assert.Contains(run.Said, s => s.StartsWith("Map 1, Click to open the navigation for current map List, Total of 2 items"));
            Assert.Single(run.Requests(2532));
            var after = run.Said.SkipWhile(s => !s.StartsWith("2线")).ToList();
            Assert.Contains("Elder, 10 meters, 310, 300", after);
            Assert.DoesNotContain(after, s => s.StartsWith("Slayer"));
        }

        /// <summary>Job 9, follow: V jumps to the nearby players; Up on Qinglan opens her card
        /// (2706), whose Follow walks the role after her until it stands by her (X).</summary>
        [Fact]
        public void FollowFromThePlayerCardWalksToThePlayer()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "V", "wait 0.5", "UpArrow", "wait 1.5", "RightArrow", "RightArrow", "wait 0.2", "UpArrow", "wait 2", "X", "wait 0.3",
            }), job: "World");

            Assert.Contains("Follow Button", run.Said);
            Assert.Equal("305 ， 300", run.Said.Last(s => s.Contains(" ， ")));
        }

        /// <summary>Job 10: at the Elder the NPC's dialog (2519) speaks its text and options; the
        /// first option sends 2520 with the NPC and option ids and the role's place where it stopped,
        /// as its last position sync (2500) sent it. The server's answer is an audio riddle
        /// (AudioQuestion), which sends its option 12 when the sound ends, and then opens the teleport
        /// screen by name (2533).</summary>
        [Fact]
        public void NpcDialogSendsOptionsAndTheServerOpensScreens()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "C", "wait 0.3", "UpArrow", "wait 5", "RightArrow", "wait 0.3", "UpArrow", "wait 2",
            }), job: "World");

            Assert.Contains("Welcome to Yuxu Mountain, traveller.", run.Said);
            Assert.Contains("Tell me about the mountain", run.Said);
            Assert.Equal(new short[] { 11, 12 }, run.Requests(2520).Select(r => BitConverter.ToInt16(r.Binary, 2)));
            Assert.All(run.Requests(2520), r => Assert.Equal(19001, BitConverter.ToInt16(r.Binary, 0)));
            Assert.All(run.Requests(2520), r => Assert.Equal(IntAt(run.Requests(2500).Last(), 0), IntAt(r, 4)));
            Assert.Equal("Return to Faction Button", run.Said.Last(s => !s.StartsWith("Are you sure")));
        }

        /// <summary>Job 12: Ctrl+X opens the teleport screen with the map names of Map_JY; Flame
        /// Valley (button 7) sends 2499 and the server's 2530 moves the role there (map name and X).
        /// Cross Server sends 1251, and the zone's address leads to a new log-in (1002, 1014).</summary>
        [Fact]
        public void TeleportMovesToTheMapAndCrossServerLogsInAgain()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "Ctrl+X", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 0.3", "RightArrow", "wait 0.3", "UpArrow", "wait 3",
                "X", "wait 0.3", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.3",
                "Ctrl+X", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 4",
            }), job: "Fly");

            Assert.Contains(run.Said, s => s.StartsWith("Flame Valley Button. "));
            Assert.Equal(7, IntAt(Assert.Single(run.Requests(2499)), 0));
            Assert.Contains("250 ， 260", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Flame Valley, Click to open the navigation for current map"));
            Assert.Contains("Cross Server Button", run.Said);
            Assert.Single(run.Requests(1251));
            Assert.Equal(2, run.Requests(1002).Count);
            Assert.Equal(2, run.Requests(1014).Count);
        }

        /// <summary>Job 9, the beacon (last in the main menu): Use beacon loads it from Roles/MyRole at
        /// the role, and it speaks its place once still; under Edit beacon W moves it north instead
        /// of the role, and it speaks its new place when it stops.</summary>
        [Fact]
        public void BeaconSpeaksItsPlaceWhenItStops()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", 20)).Concat(new[]
            {
                "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "LeftArrow", "LeftArrow", "UpArrow", "hold W 1", "wait 1",
            }));

            Assert.Contains("300 ， 300", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("300 ， 3") && s != "300 ， 300");
        }

        /// <summary>Job 11: M opens the mini-map of map 1 and M closes it again. It only draws and
        /// takes pointer clicks, so the run shows it working by raising no error.</summary>
        [Fact]
        public void MiniMapOpensAndClosesWithM()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "M", "wait 1", "M", "wait 0.5" }));

            Assert.DoesNotContain("MipMap", run.Player.Errors);
        }

        /// <summary>The broadcast bar and notices: pushes after the entry's team request (2550) speak
        /// the broadcast (5000) through the bar and the system notice (5002); the boss alert (3104)
        /// only plays a sound.</summary>
        [Fact]
        public void BroadcastsAndNoticesAreSpoken()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 1" }), job: "Broadcast");

            Assert.Contains("Herald ：The dragon boat race starts at noon!", run.Said);
            Assert.Contains("The server restarts in ten minutes.", run.Said);
            Assert.DoesNotContain("Action3104", run.Player.Errors);
        }

        /// <summary>Job 10, NPC changes (Replies/NpcChange): the Elder's click (2519) opens no dialog;
        /// its pushes add the Apothecary by id (2522), place the Peddler as a temporary NPC at 290, 300
        /// (2543) and remove the Elder (2536). C then lists the two new NPCs and no Elder.</summary>
        [Fact]
        public void ServerPushesAddAndRemoveNpcsOfTheList()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "C", "wait 0.3", "UpArrow", "wait 5", "C", "wait 0.5", "RightArrow", "wait 0.3", "RightArrow", "wait 0.3",
            }), job: "NpcChange");

            Assert.Single(run.Requests(2519));
            var after = run.Said.SkipWhile(s => !s.StartsWith("Apothecary, ")).ToList();
            Assert.NotEmpty(after);
            Assert.EndsWith("300, 320", after[0]);
            Assert.Equal(2, after.Count(s => s.StartsWith("Peddler, ") && s.EndsWith("290, 300")));
            Assert.DoesNotContain(after, s => s.StartsWith("Elder"));
        }

        /// <summary>Job 9, the server's pushes on the world screen (Replies/WorldPush, after the
        /// entry's 2550): an added buff (1565) is listed in the role statuses, a defeat (1037), a
        /// message (2511) and a data change (2510: experience and coins) are spoken.</summary>
        [Fact]
        public void ServerPushesAddABuffAndSpeakLossesAndGains()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 1", "RightArrow", "RightArrow", "RightArrow", "wait 0.3" }), job: "WorldPush");

            Assert.Contains("You were unfortunately defeated, lost 120 EXP", run.Said);
            Assert.Contains("The gate opens at dusk.", run.Said);
            Assert.Contains("Got 50 Immortal Coin", run.Said);
            Assert.Contains("Got 20 EXP", run.Said);
            Assert.Contains("Role statuses with 1 items: Double experience, Click to view details List, Total of 1 items", run.Said);
        }

        /// <summary>Job 12, a role entering in the cross-server zone (1014's CrossServer 1): the entry
        /// says so, the teleport screen offers Original Server instead of Cross Server, and it
        /// sends 1252, whose address leads to a new log-in (1002, 1014).</summary>
        [Fact]
        public void CrossServerRoleReturnsToTheOriginalServer()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "wait 1", "Ctrl+X", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 4",
            }), job: "Fly", editReplies: dir =>
            {
                string file = System.IO.Path.Combine(dir, "1014.txt");
                string text = System.IO.File.ReadAllText(file);
                int crossServer = text.IndexOf("byte 0");
                System.IO.File.WriteAllText(file, text.Remove(crossServer, 6).Insert(crossServer, "byte 1"));
            });

            Assert.Contains(run.Said, s => s.StartsWith("You are currently in a cross-server state."));
            Assert.Contains("Original Server Button", run.Said);
            Assert.Single(run.Requests(1252));
            Assert.Empty(run.Requests(1251));
            Assert.Equal(2, run.Requests(1002).Count);
            Assert.Equal(2, run.Requests(1014).Count);
        }
    }
}
