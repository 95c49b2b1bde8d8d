using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>Mini-games (jobs 61-66).</summary>
    public class MiniGameTests
    {
        /// <summary>EnterWorld, then Teleport's My Home (2512: the home with the job's furniture at
        /// the arrival point), then Dialogue (the furniture's dialog) and the keys.</summary>
        private static IEnumerable<string> AtHome(params string[] keys)
        {
            return GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", 10)).Concat(new[] { "UpArrow", "wait 1.5" })
                .Concat(Enumerable.Repeat(new[] { "RightArrow", "wait 0.1" }, 4).SelectMany(k => k)).Concat(new[] { "UpArrow", "wait 4" })
                .Concat(Enumerable.Repeat("LeftArrow", 9)).Concat(new[] { "wait 0.3", "UpArrow", "wait 1" }).Concat(keys);
        }

        /// <summary>EnterWorld, then Space (Dialogue) on the NPCs where the role arrives: their
        /// list, RightArrow <paramref name="npc"/> times and UpArrow, then the keys.</summary>
        private static IEnumerable<string> TalkTo(int npc, params string[] keys)
        {
            return GameRun.EnterWorld.Concat(new[] { "wait 2", "Space", "wait 1" }).Concat(Enumerable.Repeat("RightArrow", npc))
                .Concat(new[] { "UpArrow", "wait 1" }).Concat(keys);
        }

        /// <summary>Appends the job's enter-push.txt (pushes) to the enter-map reply 2530.</summary>
        private static void PushOnEnter(string dir)
        {
            File.AppendAllText(Path.Combine(dir, "2530.txt"), "\n" + File.ReadAllText(Path.Combine(dir, "enter-push.txt")));
        }

        /// <summary>Job 61, against the computer: the home's chess table (building 9) offers practice;
        /// the board opens with the side drawn, Home speaks the turn and both names, and a flip is
        /// spoken as the computer plays.</summary>
        [Fact]
        public void ChessTablePlaysTheComputer()
        {
            GameRun run = GameRun.Run(AtHome("RightArrow", "RightArrow", "UpArrow", "wait 3", "Home", "Return", "wait 3"), job: "Chess");

            Assert.Contains(run.Said, s => s == "You are Red, move first" || s == "You are Black, opponent moves first");
            Assert.Contains(run.Said, s => Regex.IsMatch(s, "^(Red|Black) Turn, Red (Lanfeng|Dopey robot), Black (Lanfeng|Dopey robot)$"));
            Assert.Contains(run.Said, s => s.StartsWith("Flip "));
        }

        /// <summary>Job 61, against a player: an invitation (push 1241) accepted sends 1242; the
        /// game (1243) makes me red; my flip sends 1244 (a flip: destination x 255) and the server's
        /// moves and the end (1245) are spoken.</summary>
        [Fact]
        public void ChessInvitationIsPlayedAgainstThePlayer()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 1", "RightArrow", "UpArrow", "wait 2", "Home", "Return", "wait 2" }),
                job: "ChessMatch", editReplies: PushOnEnter);

            Assert.Contains("Qingyun invites you to play a dark chess game. Do you want to accept the invitation?", run.Said);
            Assert.Equal(new byte[] { 0xD2, 7, 0, 0, 1 }, Assert.Single(run.Requests(1242)).Binary);
            Assert.Contains("Red Turn, 58s left, Red Lanfeng, Black Qingyun", run.Said.Select(s => Regex.Replace(s, @", \d+s left", ", 58s left")));
            Assert.Equal(new byte[] { 0, 0, 255, 0 }, Assert.Single(run.Requests(1244)).Binary);
            Assert.Equal(new[] { "Flip 1, 1 Red Rook", "Flip 2, 1 Black Rook", "You Win" }, run.Said.SkipWhile(s => !s.StartsWith("Flip")).Take(3));
        }

        /// <summary>Job 62, against the computer: the home's wine table (building 10) opens the dice
        /// with my three dice spoken; a bid (mine or the computer's) is spoken as "face * count".</summary>
        [Fact]
        public void WineTablePlaysDiceWithTheComputer()
        {
            GameRun run = GameRun.Run(AtHome("RightArrow", "RightArrow", "UpArrow", "wait 2", "RightArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 2.5"), job: "Dice");

            Assert.Contains(run.Said, s => s == "You bid first" || s == "Opponent bids");
            Assert.Contains(run.Said, s => Regex.IsMatch(s, "^My points: [1-6], [1-6], [1-6]$"));
            Assert.Contains(run.Said, s => Regex.IsMatch(s, @"^[1-6] \* [1-6]$"));
        }

        /// <summary>Job 62, against a player: an invitation (push 1261) accepted sends 1262; my dice
        /// (1263) are spoken; a bid of two fives sends 1264 (2, 5); the opponent's disbelief and the
        /// result (1265) are spoken, with the opponent's dice.</summary>
        [Fact]
        public void DiceInvitationIsPlayedAgainstThePlayer()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "wait 1", "RightArrow", "UpArrow", "wait 2", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "RightArrow", "UpArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow",
                "RightArrow", "UpArrow", "wait 2", "RightArrow", "RightArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow",
            }), job: "DiceMatch", editReplies: PushOnEnter);

            Assert.Equal(new byte[] { 0xD2, 7, 0, 0, 1 }, Assert.Single(run.Requests(1262)).Binary);
            Assert.Contains("My points: 2, 3, 5", run.Said);
            Assert.Equal(new byte[] { 2, 5 }, Assert.Single(run.Requests(1264)).Binary);
            Assert.Contains("5 * 2", run.Said);
            Assert.Contains("The other party chooses not to believe it", run.Said);
            Assert.Contains("Game Won, click to continue", run.Said);
            Assert.Contains("Opponent's points: 5, 1, 6", run.Said);
        }

        /// <summary>Job 63: a duel's events (push 3501: GameStart, an opponent's draw, my card play,
        /// my round) open CardGame, which speaks them once, with the Card_JY names, though the card
        /// play waits 1.5 s. (The duel speaks Chinese only.)</summary>
        [Fact]
        public void CardDuelEventsAreSpoken()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 3" }), job: "CardGame", editReplies: PushOnEnter);

            Assert.Equal(new[] { "对方选择了无尘道人，你选择了玉虚剑仙", "对方抽了3张牌", "你的回合" },
                run.Said.SkipWhile(s => !s.StartsWith("对方选择了")).Where(s => s.StartsWith("对方") || s.StartsWith("你的")));
            Assert.DoesNotContain("CardGameLayer", run.Player.Errors);
        }

        /// <summary>Job 64: the city gate's dungeon 3 (Bamen, 2507) starts the whack-a-mole game
        /// (push 2523), which speaks its time and score; at the end of its minute it reports a loss
        /// (2505: NPC 30001, option 2), and the shooting game follows (push 2523), speaking its time
        /// and score as an arrow is shot.</summary>
        [Fact]
        public void BamenGamesReportTheirResults()
        {
            GameRun run = GameRun.Run(TalkTo(2, "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 5", "LeftArrow", "RightArrow", "wait 57", "LeftArrow", "RightArrow", "UpArrow", "wait 1"),
                job: "WuXiaCheng", editReplies: GameRun.LayOver("Bamen"));

            Assert.Equal(new byte[] { 3, 0, 0, 0 }, Assert.Single(run.Requests(2507)).Binary);
            Assert.Equal(2, run.Said.Count(s => Regex.IsMatch(s, "^5[0-9] seconds remaining$")));
            Assert.Equal(2, run.Said.Count(s => s == "Current score 0"));
            Assert.Equal(new byte[] { 0x31, 0x75, 2, 0 }, Assert.Single(run.Requests(2505)).Binary.Take(4));
        }

        /// <summary>Job 65: the city's NPCs (WuXiaCheng): the school says that a subject without
        /// questions (Chinese) has none, asks the Question_JY question and tells the answer; the
        /// restaurant's drinking game in prop mode (a 金创药 in the bag)
        /// sends my five numbers (3103) and speaks the round that the restaurant's numbers decide.</summary>
        [Fact]
        public void CityQuizAndDrinkingGame()
        {
            GameRun run = GameRun.Run(TalkTo(4, "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 1", "DownArrow", "wait 0.5", "Space", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow",
                "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "WuXiaCheng");

            Assert.Contains("There are currently no questions of this type available", run.Said);
            Assert.Contains("Who unified the six states?", run.Said);
            Assert.Contains(run.Said, s => s == "Congratulations on getting it right!" || s == "Wrong answer, the correct answer is: Qin Shi Huang");
            GameServer.Request wine = Assert.Single(run.Requests(3103));
            Assert.Equal("1 2 2 2 2 2", string.Join(" ", new[] { "ActivityId", "Num0", "Num1", "Num2", "Num3", "Num4" }
                .Select(n => wine.Fields.First(f => f.Key == n).Value)));
            Assert.Contains("You have chosen 2, what I have chosen is 1. You win.", run.Said);
        }

        /// <summary>Job 66: on map 8 the five-elements host starts the game; opening the formation
        /// where the role stands speaks its count of demons around (or ends the game on a demon).</summary>
        [Fact]
        public void FiveElementsFormationOpens()
        {
            GameRun run = GameRun.Run(TalkTo(1, "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1",
                "Space", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "JingHongLing");

            Assert.Contains("Alright! The game starts! Go help me find the essence of the Five Elements!", run.Said);
            Assert.Contains(run.Said, s => Regex.IsMatch(s, "^[0-8]$") || s == "Unfortunately, you released the evil demon and the game is over");
        }

        /// <summary>Job 10: the chess table's "Invite nearby players" opens the player picker
        /// (SelectPlayer) speaking the player nearby (push 2516 on arriving home); choosing them
        /// sends the invitation 1241 with their role id.</summary>
        [Fact]
        public void ChessTableInvitesNearbyPlayer()
        {
            GameRun run = GameRun.Run(AtHome("RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1"), job: "ChessInvite");

            Assert.Contains("Qinglan", run.Said);
            Assert.Equal(BitConverter.GetBytes(2002u), Assert.Single(run.Requests(1241)).Binary);
        }

        /// <summary>Job 61, a game in progress (push 1248 after entering): the board opens on the
        /// reply's cells, and Home speaks the turn with the time left that the reply gave (40 s),
        /// not a fresh minute.</summary>
        [Fact]
        public void ChessGameInProgressResumes()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 2", "Home", "RightArrow", "wait 0.3" }),
                job: "ChessResume", editReplies: PushOnEnter);

            Match turn = Regex.Match(Assert.Single(run.Said, s => s.StartsWith("Red Turn")), @"^Red Turn, (\d+)s left, Red Lanfeng, Black Qingyun$");
            Assert.InRange(int.Parse(turn.Groups[1].Value), 1, 39);
            Assert.Contains("Black King 2, 1", run.Said);
        }
    }
}
