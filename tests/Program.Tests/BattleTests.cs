using System;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs 13-15: the turn-based battle, battle records and PK; replies in Replies/Battle
    /// (the Elder of Replies/World attacks when clicked).</summary>
    public class BattleTests
    {
        /// <summary>From the world to the Elder (C, Up): its click answers with the battle start
        /// (2100).</summary>
        private static readonly string[] FightTheElder = GameRun.EnterWorld.Concat(new[] { "C", "wait 0.3", "UpArrow", "wait 6" }).ToArray();

        /// <summary>Job 13: the battle pushed by the server (2100) speaks its opening tip and the
        /// enemy; Defense (5th command) sends the round (2101: battle id, command 3). The round's
        /// saying is spoken and the lost battle closes (2105) into the defeat advice, whose partner
        /// option asks for the partners (3022).</summary>
        [Fact]
        public void BattleSendsTheRoundAndADefeatOpensTheAdvice()
        {
            GameRun run = GameRun.Run(FightTheElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.2", "UpArrow", "wait 5",
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
            }), job: "Battle");

            Assert.Contains("Show me what you have learned!", run.Said);
            Assert.Contains("Enemy 2,  Elder, 100%", run.Said);
            byte[] round = Assert.Single(run.Requests(2101)).Binary;
            Assert.Equal("battle-9001", System.Text.Encoding.UTF8.GetString(round, 1, round[0]));
            Assert.Equal(3, round[round[0] + 1]);
            Assert.Contains("Enemy 2 Elder: You still have much to learn.", run.Said);
            Assert.Single(run.Requests(2105));
            Assert.Contains("You lost the battle. Growing stronger will help you win next time.", run.Said);
            Assert.Contains("Train partners Button", run.Said);
            Assert.Single(run.Requests(3022));
        }

        /// <summary>Job 13, a round with an action (Replies/Battle/2101.heal.txt): the Elder heals
        /// himself (a skill without a projectile for its caster), and the round plays on; his
        /// sayings come before the action (ActiveTime 2), on the hit (4) and after it (3), in that
        /// order, then the round's and the battle's end (2105).</summary>
        [Fact]
        public void RoundPlaysASelfHealAndItsSayingsInOrder()
        {
            GameRun run = GameRun.Run(FightTheElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.2", "UpArrow", "wait 8",
            }), job: "Battle", editReplies: dir => System.IO.File.Copy(System.IO.Path.Combine(dir, "2101.heal.txt"), System.IO.Path.Combine(dir, "2101.txt"), true));

            Assert.Equal(new[] { "Enemy 2 Elder: Moonlight, heal me!", "Enemy 2 Elder: The moon mends me.", "Enemy 2 Elder: Now we go on.", "Enemy 2 Elder: You still have much to learn." },
                run.Said.Where(s => s.StartsWith("Enemy 2 Elder: ")));
            Assert.Single(run.Requests(2105));
        }

        /// <summary>Job 13, a round whose action has a skill id below 100 (Replies/Battle/2101.defend.txt):
        /// the Elder defends (skill 0), which plays no animation, and his saying after the action
        /// (ActiveTime 3) is still spoken before the round's.</summary>
        [Fact]
        public void RoundSpeaksTheSayingAfterAnActionBelowSkill100()
        {
            GameRun run = GameRun.Run(FightTheElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.2", "UpArrow", "wait 6",
            }), job: "Battle", editReplies: dir => System.IO.File.Copy(System.IO.Path.Combine(dir, "2101.defend.txt"), System.IO.Path.Combine(dir, "2101.txt"), true));

            Assert.Equal(new[] { "Enemy 2 Elder: I stand my ground.", "Enemy 2 Elder: You still have much to learn." },
                run.Said.Where(s => s.StartsWith("Enemy 2 Elder: ")));
        }

        /// <summary>Job 14: after the lost battle, Setting's Battle Record lists it; opening it speaks
        /// the whole battle log; Share to World sends 2718 (channel 1, the gzipped record); Server
        /// battle records (2721) lists the reply's shared battle, whose replay is refused outside
        /// the home.</summary>
        [Fact]
        public void BattleRecordIsSpokenSharedAndTheServerListShown()
        {
            GameRun run = GameRun.Run(FightTheElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "wait 0.2", "UpArrow", "wait 5",
                "DownArrow", "wait 0.5", "DownArrow", "wait 0.3",
            }).Concat(Enumerable.Repeat("RightArrow", 18)).Concat(new[] { "wait 0.3", "UpArrow", "wait 1" })
            .Concat(Enumerable.Repeat("RightArrow", 8)).Concat(new[]
            {
                "wait 0.3", "UpArrow", "wait 1", "UpArrow", "wait 0.3", "UpArrow", "wait 1",
                "RightArrow", "wait 0.3", "UpArrow", "wait 1", "RightArrow", "wait 0.3", "RightArrow", "wait 0.3", "UpArrow", "wait 1",
                "DownArrow", "wait 0.3", "DownArrow", "wait 0.3", "RightArrow", "wait 0.3", "UpArrow", "wait 1",
                "RightArrow", "wait 0.3", "UpArrow", "wait 1",
            }), job: "Battle");

            Assert.Contains("Local battle records List, Total of 1 items", run.Said);
            Assert.Contains(run.Said, s => s.Contains("Enemy 2 Elder: You still have much to learn.") && s.EndsWith("Failed in battle!"));
            byte[] share = Assert.Single(run.Requests(2718)).Binary;
            Assert.Equal(1, share[0]);
            Assert.Equal(new byte[] { 0x1F, 0x8B }, share.Skip(5).Take(2));
            Assert.Single(run.Requests(2721));
            Assert.Contains(run.Said, s => s.StartsWith("Qinglan-"));
            Assert.Contains("Can only replay battles within the home", run.Said);
            Assert.Empty(run.Requests(2720));
        }

        /// <summary>The player Qinglan next to the role in the arena of map 4 (Replies/Pk).</summary>
        private static readonly string[] QinglansCard = { "V", "wait 0.5", "UpArrow", "wait 1.5", "RightArrow", "RightArrow", "wait 0.2", "UpArrow" };

        /// <summary>Job 15: Qinglan's challenge (3053 pushed) is accepted (3053: her id, agree,
        /// partners); on her card (2706) in the arena, Duel with partners sends 1630.</summary>
        [Fact]
        public void ChallengeIsAcceptedAndTheCardSendsADuel()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 1", "RightArrow", "wait 0.3", "UpArrow", "wait 1" })
                .Concat(QinglansCard).Concat(new[] { "wait 1", "RightArrow", "wait 0.3", "UpArrow", "wait 1" }), job: "Pk");

            Assert.Contains("Qinglan wants to duel with you with partners. Would you accept?", run.Said);
            Assert.Equal(new byte[] { 0xD2, 0x07, 0, 0, 1, 1 }, Assert.Single(run.Requests(3053)).Binary);
            Assert.Contains("Duel Button", run.Said);
            Assert.Contains("Bring partners to duel?", run.Said);
            GameServer.Request duel = Assert.Single(run.Requests(1630));
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("OtherUserId", "2002"), duel.Fields);
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("Partner", "1"), duel.Fields);
        }

        /// <summary>Job 15, a player in battle (the sync's battle flag): the card offers Spectate
        /// instead of Duel, which sends 2103 and shows the watched battle of the reply.</summary>
        [Fact]
        public void PlayerInBattleCanBeWatched()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 1", "RightArrow", "wait 0.3", "UpArrow", "wait 1" })
                .Concat(QinglansCard).Concat(new[] { "wait 4" }), job: "Pk",
                editReplies: dir => System.IO.File.Copy(System.IO.Path.Combine(dir, "2500.battle.txt"), System.IO.Path.Combine(dir, "2500.txt"), true));

            Assert.Contains("Spectate Button", run.Said);
            Assert.DoesNotContain("Duel Button", run.Said);
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("WitnessUserId", "2002"), Assert.Single(run.Requests(2103)).Fields);
            Assert.Contains("Enemy 2,  Mountain Wolf, 37%", run.Said);
        }

        /// <summary>Job 15 in the Void Land (map 11, Replies/VoidLand): Qinglan's card offers Attack
        /// (and no Duel), which sends 3300 with her id.</summary>
        [Fact]
        public void VoidLandCardAttacksThePlayer()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "wait 1" }).Concat(QinglansCard).Concat(new[] { "wait 1" }), job: "VoidLand");

            Assert.Contains("Attack Button", run.Said);
            Assert.DoesNotContain("Duel Button", run.Said);
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("PkUserId", "2002"), Assert.Single(run.Requests(3300)).Fields);
        }

        /// <summary>Job 47, the ghost tower (dungeon 5, Replies/GhostTower): entered through the
        /// Elder's offer (2507), its ghost face 126 (2506, 10 m away) chases the role standing at
        /// the entry in its square and, touching it, sends its trigger (2503 with its id); the
        /// server's battle against it (2100) opens.</summary>
        [Fact]
        public void GhostFaceChasesAndTouchesTheRole()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "C", "wait 0.3", "UpArrow", "wait 5", "RightArrow", "UpArrow", "wait 8" }), job: "GhostTower");

            Assert.Equal(126, BitConverter.ToInt16(Assert.Single(run.Requests(2503)).Binary, 8));
            Assert.Contains("Enemy 2,  Ghost Face, 100%", run.Said);
        }

        /// <summary>Job 13, a review (Replies/BattleReview): the server's 2108 State 0 makes the
        /// Elder's battle (2100) and its round (2101) be recorded, not played; State 1 replays them:
        /// the round is spoken, and the lost replay sends no battle end (2105) as a live one does.</summary>
        [Fact]
        public void ReviewRecordsTheBattleAndReplaysIt()
        {
            GameRun run = GameRun.Run(FightTheElder.Concat(new[] { "wait 3" }), job: "Battle", editReplies: GameRun.LayOver("BattleReview"));

            Assert.Contains("Show me what you have learned!", run.Said);
            Assert.Contains("Enemy 2 Elder: You still have much to learn.", run.Said);
            Assert.Empty(run.Requests(2105));
        }

        /// <summary>Job 14, a shared battle in the world chat (Replies/BattleShare over Replies/Home):
        /// at home (Teleport, My Home), Space on "Meiling Shared a battle" sends 2719 with its id
        /// and the reply's record is replayed.</summary>
        [Fact]
        public void SharedBattleFromTheChatIsReplayedAtHome()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", 10)).Concat(new[]
            {
                "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 3",
                "Insert", "wait 1", "Tab", "Tab", "RightArrow", "wait 0.3", "Space", "wait 3",
            }), job: "Home", editReplies: GameRun.LayOver("BattleShare"));

            Assert.Contains(run.Said, s => s.StartsWith("Meiling Shared a battle"));
            Assert.Equal(77u, BitConverter.ToUInt32(Assert.Single(run.Requests(2719)).Binary, 0));
            Assert.Contains("Enemy 2,  Elder, 100%", run.Said);
        }
    }
}
