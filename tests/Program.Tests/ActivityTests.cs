using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs 42-52: quests, schedule, sign-in, welfare, recharge, dungeons, quiz, duel
    /// arena, world boss, Langya Fudi and the ghost domain.</summary>
    public class ActivityTests
    {
        private static string[] Script(params string[] keys)
        {
            return GameRun.EnterWorld.Concat(keys).ToArray();
        }

        /// <summary>C opens the map's NPC list and Up walks to the Elder (NPC 19001 of the job's
        /// 2530), whose trigger sends its click (2519); the job's 2519 answers with the screen the
        /// server opens ("#Name").</summary>
        private static readonly string[] TalkToElder = { "C", "wait 0.3", "UpArrow", "wait 5" };

        /// <summary>Job 42: R asks for the quests (2401) and opens them: the accepted main quest is
        /// spoken with its progress and reward (Task_JY), the available one is accepted (2403 with
        /// type and id), and the recap (Quest Recall) lists the main quest finished before it.</summary>
        [Fact]
        public void QuestsSpeakProgressAcceptAndRecall()
        {
            GameRun run = GameRun.Run(Script(
                "R", "wait 1", "RightArrow", "UpArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "R", "wait 1", "LeftArrow", "UpArrow", "UpArrow", "RightArrow",
                "DownArrow", "DownArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "Quests");

            Assert.Equal(new byte[] { 3, 0xC9, 0x32, 0, 0 }, Assert.Single(run.Requests(2403)).Binary);
            Assert.Contains("Demons on the Mountain, Progress 1 out of 3, ", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Quest Reward, Exp:80, Coins:30"));
            Assert.Contains("1，First Steps，Meet the elder of Yuxu Mountain", run.Said);
        }

        /// <summary>Job 42: DownArrow on the available quest's reward entry goes back to the
        /// available list, and RightArrow then stays on that list.</summary>
        [Fact]
        public void QuestRewardEntryGoesBackWithDown()
        {
            GameRun run = GameRun.Run(Script("R", "wait 1", "RightArrow", "UpArrow", "UpArrow", "RightArrow", "DownArrow", "RightArrow"), job: "Quests");

            int reward = run.Said.ToList().FindIndex(s => s.StartsWith("Quest Reward, Exp:120"));
            Assert.Equal(new[] { "Trial of Illusion", "Trial of Illusion" }, run.Said.Skip(reward + 1).Take(2));
            Assert.DoesNotContain(run.Said, s => s.StartsWith("Accept Quest Button"));
        }

        /// <summary>Job 42, rewards: a task reward pushed with the accept's reply (2400) speaks each
        /// change with its sign: items gained from the bag count, coins gained, stones lost and
        /// experience.</summary>
        [Fact]
        public void QuestRewardSpeaksGainsAndLosses()
        {
            GameRun run = GameRun.Run(Script(
                "R", "wait 1", "RightArrow", "UpArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "Quests",
                editReplies: dir => File.AppendAllText(Path.Combine(dir, "2403.txt"), string.Join("\n",
                    "push 2400", "int 180", "int 80", "int 1", "int 1050", "int 50", "int 0", "int 0", "byte 0", "int 0",
                    "int 40", "short -10", "byte 1", "record", "string 13001", "int 13001", "int 2", "int 0", "end", "byte 0")));

            Assert.Contains("Got 2 Lucky Pouch", run.Said);
            Assert.Contains("Got 50 Immortal Coin", run.Said);
            Assert.Contains("Lost 10 Immortal Stone", run.Said);
            Assert.Contains("Got 80 EXP", run.Said);
        }

        /// <summary>Job 43: U asks for the schedule (2450) and opens it: the daily task is spoken
        /// with its count from the reply and its Schedule_JY limit, the activity value too; the
        /// first activity reward (45 points reach 30) is claimed with 1815 for reward 201.</summary>
        [Fact]
        public void ScheduleSpeaksCountsAndClaimsReward()
        {
            GameRun run = GameRun.Run(Script(
                "U", "wait 1", "UpArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "RightArrow", "UpArrow", "wait 1"), job: "Schedule");

            Assert.Contains("Sect Quests, Completed 4, Limit 10, Complete the tasks of your sect, Click to go", run.Said);
            Assert.Contains("Current Activity Value 45", run.Said);
            Assert.Equal(BitConverter.GetBytes(201), Assert.Single(run.Requests(1815)).Binary);
            Assert.Contains("Claimed successfully", run.Said);
        }

        /// <summary>Job 44: the schedule's Sign In button opens the sign-in screen (3201), which
        /// speaks the days signed from the reply's bits; signing in (3202) speaks the rewards and
        /// the new counts.</summary>
        [Fact]
        public void SignInSpeaksDaysAndRewards()
        {
            GameRun run = GameRun.Run(Script(
                "U", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "UpArrow"), job: "Sign", editReplies: GameRun.LayOver("Schedule", overwrite: false));

            Assert.Single(run.Requests(3201));
            Assert.Single(run.Requests(3202));
            Assert.Contains("Sign in successful! You got, 100 Immortal Coin, 50 EXP, 2 Spirit Herb", run.Said);
            Assert.Contains("Cumulative check-in rewards, Cumulatively signed in for 3 days this month, resets on the 1st of each month", run.Said);
            Assert.Contains("Reward for signing in for 1 consecutive days: 1 Spirit Herb", run.Said);
        }

        /// <summary>Job 45: Ctrl+F asks for the welfare overview (1832) and opens the welfare
        /// screen on the time-limited sign-in of the reply: signing in (3203) marks day 1 claimed;
        /// the activity-value tiers are spoken from the reply's totals and the first is claimed
        /// (5006 with reward 1); a typed gift code goes out in 1833 and the reply's stones are
        /// spoken; the experience to recover (1834) is worked out from the PlayerLv_JY daily cap,
        /// and recovering it with stones asks the bank password (1032) and sends 1835 with type 0.</summary>
        [Fact]
        public void WelfareSignsInClaimsExchangesGiftCodeAndRecoversExp()
        {
            GameRun run = GameRun.Run(Script(
                "Ctrl+F", "wait 1", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow",
                "DownArrow", "DownArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "RightArrow", "Return", "text ABCDE12345", "Return", "RightArrow", "UpArrow", "wait 1",
                "DownArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "Return",
                "wait 0.5", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1"), job: "Welfare");

            Assert.Single(run.Requests(3203));
            Assert.Contains("Day 1 reward 1 Spirit Herb, Claimed", run.Said);
            Assert.Contains("150 activity value, 500 Immortal Stone, Reward 10 Bubble, Claim", run.Said);
            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(5006)).Binary);
            Assert.Contains("Claimed successfully", run.Said);
            Assert.Equal("\nABCDE12345", System.Text.Encoding.ASCII.GetString(Assert.Single(run.Requests(1833)).Binary));
            Assert.Contains("Successfully redeemed gift code and obtained 500 Spirit Stone", run.Said);
            Assert.Contains(run.Said, s => s.Contains("Retrievable Exp: 4000"));
            Assert.Equal(new byte[] { 0 }, Assert.Single(run.Requests(1835)).Binary);
            Assert.Contains("Successfully retrieved 3000 Exp and 1650 active pet Exp", run.Said);
        }

        /// <summary>Job 46: Alt+C opens the recharge screen; Buy 100 fills the amount and its cost;
        /// Alipay, once confirmed, orders 100 stones (1804) and opens the reply's payment page;
        /// paying from the balance posts orders/Recharge/pay-by-balance with the bank password,
        /// which the stand-in answers unpaid, and that answer is spoken; the success push (1809) in
        /// the reply file is refused by the server, so no recharge is spoken.</summary>
        [Fact]
        public void RechargeOrdersAndStaysUnpaid()
        {
            GameRun run = GameRun.Run(Script(
                "Alt+C", "wait 1", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.5",
                "RightArrow", "Return", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 0.5",
                "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 2"), job: "Recharge");

            Assert.Contains("Payment required: 10.0 Yuan", run.Said);
            GameServer.Request order = Assert.Single(run.Requests(1804));
            Assert.Contains(new KeyValuePair<string, string>("XianStone", "100"), order.Fields);
            Assert.Contains(new KeyValuePair<string, string>("PayMode", "alipay_web"), order.Fields);
            Assert.Contains("OpenURL: http://www.game.example/recharge?OutTradeNo=ly2order0001", run.Player.Errors);
            GameServer.Request pay = Assert.Single(run.Received, r => r.Path == "orders/Recharge/pay-by-balance");
            Assert.Contains("Amount=10.00", pay.Body);
            Assert.Contains("Not paid", run.Said);
            Assert.Contains("refused push 1809", run.ServerLog);
            Assert.DoesNotContain(run.Said, s => s.StartsWith("Recharge 200"));
        }

        /// <summary>Job 46, paid: only with the test's own paid answer (SetPaymentAnswer) does paying
        /// 100 stones from the balance speak the payment service's answer, and the server's success
        /// push (1809) that follows it speaks the stones received.</summary>
        [Fact]
        public void RechargePaidByTheTestSpeaksTheSuccessPush()
        {
            GameRun run = GameRun.Run(Script(
                "Alt+C", "wait 1", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 0.5", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 2"),
                serverStarted: server => server.SetPaymentAnswer("{\"issucceed\":true,\"error\":\"Payment received\"}", "push 1809\nint 100\nint 150"));

            Assert.Contains("Amount=10.00", Assert.Single(run.Received, r => r.Path == "orders/Recharge/pay-by-balance").Body);
            Assert.Contains("Payment received", run.Said);
            Assert.Contains("Recharge 100 Immortal Stone successfully, please collect the Immortal Stone via mail", run.Said);
        }

        /// <summary>Job 49: the Elder opens the duel arena (2519 "#Biwu"), which asks for the
        /// player's state (2451) and speaks it; the ranking button asks for the ranking (2453) and
        /// speaks its entry with the rank, score, level and school unpacked.</summary>
        [Fact]
        public void DuelArenaSpeaksStateAndRanking()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "UpArrow", "wait 1", "UpArrow", "DownArrow", "DownArrow",
                "RightArrow", "RightArrow", "RightArrow", "wait 0.5",
            }).ToArray()), job: "Duel");

            Assert.Single(run.Requests(2451));
            Assert.Single(run.Requests(2453));
            Assert.Contains("Rank 1, Name Qinglan, Level 50, Score 1200, Sect Yuehua Forest", run.Said);
            Assert.Contains("Current players in Righteousness Duel: 42", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Remaining attempts: 3, My Score: 350, Season End Time: "));
        }

        /// <summary>Job 48: the Elder opens the spirit-realm quiz (2519 "#Question"), which asks
        /// for a question (2032) and speaks it; option B goes out in 2031 (question 1, answer 2)
        /// and the result is spoken; the riddle the server sends next (2033, Riddle_JY) is answered
        /// in its prompt (2033 with the text), and the reward (3102) and next riddle are spoken.</summary>
        [Fact]
        public void QuizAnswersQuestionAndRiddle()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "text Rain", "Return",
                "RightArrow", "Return", "wait 1",
            }).ToArray()), job: "Quiz");

            Assert.Contains("Which mountain is the home of the Yuxu school?", run.Said);
            Assert.Equal(new byte[] { 1, 2 }, Assert.Single(run.Requests(2031)).Binary);
            Assert.Contains("Correct answer. Score: 10", run.Said);
            Assert.Contains("A thousand threads fall into the water and vanish (a weather)", run.Said);
            Assert.Equal(new byte[] { 4, (byte)'R', (byte)'a', (byte)'i', (byte)'n' }, Assert.Single(run.Requests(2033)).Binary);
            Assert.Contains("You got 1 Spirit Herb", run.Said);
            Assert.Contains("A head but no neck, a cold body (an animal)", run.Said);
        }

        /// <summary>Job 50: the boss alert (3104) sounds on entering the map; the Elder opens the
        /// world boss ranking (2519 "#WorldBossRank"), which asks for the damage ranking (3110):
        /// the entries are spoken sorted by contribution, and the player's own row ("$") gives the
        /// current rank.</summary>
        [Fact]
        public void WorldBossRankSpeaksSortedContributions()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[]
            {
                "UpArrow", "RightArrow", "DownArrow", "RightArrow", "RightArrow", "wait 0.5",
            }).ToArray()), job: "WorldBoss");

            Assert.Single(run.Requests(3110));
            Assert.Contains("Rank 1, Member Qinglan, Contribution 3000", run.Said);
            Assert.Contains("Rank 2, Member Lanfeng, Contribution 1250.5", run.Said);
            Assert.Contains("Current Rank: 2", run.Said);
            Assert.Contains("My Contribution: 1250.5", run.Said);
            Assert.DoesNotContain("Exception: ", run.Player.Errors.Split('\n').Where(l => l.Contains("3104") || l.Contains("Broad")));
        }

        /// <summary>Job 52: the Elder opens the ghost-domain exploration (2519 "#Ghost"), which asks
        /// for its state (2051) and the merchant (1201, shop 6): claiming the title sends 2054 and
        /// speaks the title of the reply (Title_JY); the merchant's goods are spoken; entering the
        /// domain, once confirmed, sends the transfer (2053).</summary>
        [Fact]
        public void GhostDomainClaimsTitleListsGoodsAndEnters()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[]
            {
                "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "DownArrow",
                "LeftArrow", "UpArrow", "UpArrow", "DownArrow", "DownArrow", "LeftArrow", "UpArrow", "UpArrow", "wait 0.5",
                "RightArrow", "Return", "wait 1",
            }).ToArray()), job: "Ghost");

            Assert.Contains("Reach 500 adventure points to claim the title Ghost Adventurer", run.Said);
            Assert.Single(run.Requests(2054));
            Assert.Contains("Received successfully, currently holding the title Ghost Adventurer", run.Said);
            Assert.Contains("Spirit Herb, Price 20 medals, remaining daily quantity 5, A herb for alchemy, double tap to buy", run.Said);
            Assert.Single(run.Requests(2053));
        }

        /// <summary>Job 51: on Chaoyin Lake (map 3) C and Up walk the level-30 role to the Langya
        /// Fudi entrance of the map's script (ChaoYinHu), which opens the practice screen; the
        /// role's level band asks for its pool (2350 with band 1) and speaks the players and the
        /// challenges left; challenging a player sends 2353 with the player's id; starting practice
        /// (2351) is spoken and the pool is asked for again.</summary>
        [Fact]
        public void LangyaFudiListsPlayersChallengesAndStartsPractice()
        {
            GameRun run = GameRun.Run(Script(
                "C", "wait 0.3", "UpArrow", "wait 5", "RightArrow", "UpArrow", "wait 1", "UpArrow", "UpArrow", "RightArrow",
                "UpArrow", "wait 0.5", "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1.5"), job: "Langya");

            Assert.Contains("Jade Water Cold Pool, 10 meters, 310, 300", run.Said);
            Assert.All(run.Requests(2350), r => Assert.Equal(new byte[] { 1 }, r.Binary));
            Assert.Equal(2, run.Requests(2350).Count);
            Assert.Contains("Name Qinglan, Level 35, Faction Yuehua Forest, click for details and challenge", run.Said);
            Assert.Contains("Remaining challenges: 5. Click to open shop and buy challenges", run.Said);
            Assert.Equal("2002", Assert.Single(run.Requests(2353)).Fields.Single(f => f.Key == "OppentUserId").Value);
            Assert.Single(run.Requests(2351));
            Assert.Contains("Successfully participated in the cultivation", run.Said);
        }

        /// <summary>Job 47: the Elder's option "Enter the dungeon" (2520, option 21) is answered with
        /// a personal dungeon offer (2507), which loads dungeon 1 (FB_JY: scene Fuben1 with its map
        /// script) and moves the role to its start (2504 with the place, the dungeon's id and map
        /// id); the dungeon's NPCs (2506) and check key (2517) arrive with it; walking to the
        /// guardian sends its click (2503 with the check key), whose talk is spoken, and its option
        /// goes out in 2505.</summary>
        [Fact]
        public void DungeonEntersAndTalksToItsNpc()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[]
            {
                "RightArrow", "UpArrow", "wait 3", "C", "wait 0.3", "RightArrow", "UpArrow", "wait 5", "RightArrow", "UpArrow", "wait 1",
            }).ToArray()), job: "Dungeon");

            Assert.Equal(21, BitConverter.ToUInt16(Assert.Single(run.Requests(2520)).Binary, 2));
            byte[] move = Assert.Single(run.Requests(2504)).Binary;
            Assert.Equal(200000, BitConverter.ToInt32(move, 0));
            Assert.Equal(200000, BitConverter.ToInt32(move, 4));
            Assert.Equal("fb-1-50001", System.Text.Encoding.UTF8.GetString(move, 11, 10));
            Assert.Equal(1, BitConverter.ToInt32(move, 21));
            Assert.Contains("Platform Guardian, 10 meters, 30, 20", run.Said);
            byte[] click = Assert.Single(run.Requests(2503)).Binary;
            Assert.Equal(2501, BitConverter.ToInt16(click, 8));
            Assert.Equal(7, BitConverter.ToInt16(click, 14));
            Assert.Contains("Light the five lamps to raise the bridges.", run.Said);
            byte[] option = Assert.Single(run.Requests(2505)).Binary;
            Assert.Equal(new ushort[] { 2501, 5 }, new[] { BitConverter.ToUInt16(option, 0), BitConverter.ToUInt16(option, 2) });
            Assert.Equal(7, BitConverter.ToInt16(option, 16));
        }

        /// <summary>Job 47, team mode: in a team led by Meiling the same option brings a team's
        /// offer (2507 Mode 2), so the dungeon is not entered at once: the member is asked, Accept
        /// sends the ack (2508: map id, the offer's id, 2 agree), and only the server's start (2509)
        /// loads the dungeon and moves the role there (2504 with the team's dungeon id).</summary>
        [Fact]
        public void TeamDungeonAsksTheMemberAndStartsOnTheServersWord()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[] { "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 3" }).ToArray()),
                job: "Dungeon", editReplies: GameRun.LayOver("DungeonTeam"));

            Assert.Contains("Captain requests to enter instance Platform of Condensed Light, do you agree?", run.Said);
            byte[] ack = Assert.Single(run.Requests(2508)).Binary;
            Assert.Equal(1, BitConverter.ToInt32(ack, 0));
            Assert.Equal("fb-1-50002", System.Text.Encoding.UTF8.GetString(ack, 5, 10));
            Assert.Equal(2, ack[15]);
            Assert.Equal("fb-1-50002", System.Text.Encoding.UTF8.GetString(Assert.Single(run.Requests(2504)).Binary, 11, 10));
        }

        /// <summary>Job 47, the voice stone of map 2 (YueHuaLin, NPC 101): entering asks for its notes
        /// (3552 with 101), which it speaks when reached; adding Jue (3) asks the bank password and
        /// sends 3552 with 3; View records (3553) opens the record screen with the reply's lines
        /// worded by their action codes.</summary>
        [Fact]
        public void VoiceStoneSpeaksNotesAddsOneAndShowsRecords()
        {
            GameRun run = GameRun.Run(Script(
                "wait 2", "C", "wait 0.3", "UpArrow", "wait 5", "RightArrow", "UpArrow", "wait 0.5",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "Return", "wait 0.5",
                "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1",
                "C", "wait 0.3", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1.5",
                "RightArrow", "UpArrow", "RightArrow"), job: "VoiceStone");

            Assert.Equal(new[] { 101, 3 }, run.Requests(3552).Select(r => (int)Assert.Single(r.Binary)));
            Assert.Contains("A stone that can record up to 500 notes, currently records the following notes: 1350", run.Said);
            Assert.Single(run.Requests(3553));
            Assert.Contains("Meiling added note Jue (3), 2026-12-12 20:00", run.Said);
            Assert.Contains("Lanfeng cleared all notes, 2026-12-13 09:30", run.Said);
        }

        /// <summary>Job 45, recharge rewards: the daily tiers (1810, RechargeActivity_JY 1-3) are
        /// spoken claimed, claimable or not reached from the reply's claims and today's yuan, and
        /// the claimable one goes out in 1811; the total tiers (1812, after the bank password) are
        /// worded from the available yuan and the lowest claimable one goes out in 1813.</summary>
        [Fact]
        public void WelfareRechargeTiersAreClaimed()
        {
            GameRun run = GameRun.Run(Script(
                "Ctrl+F", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "DownArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "LeftArrow", "UpArrow", "wait 1"), job: "Welfare");

            Assert.Contains("Recharge 60 yuan today, Claimed", run.Said);
            Assert.Contains("Recharge 300 yuan today, Not Reached", run.Said);
            Assert.Equal("2", Assert.Single(run.Requests(1811)).Fields.Single(f => f.Key == "ActivityId").Value);
            Assert.Contains("Recharge 100 yuan in total, Not Reached", run.Said);
            Assert.Equal("4", Assert.Single(run.Requests(1813)).Fields.Single(f => f.Key == "ActivityId").Value);
            Assert.Equal(2, run.Said.Count(s => s == "Claimed successfully. Please check your mail"));
        }

        /// <summary>Job 49, matching: the server's match (2452, pushed with the arena's state) closes
        /// the arena and speaks the wait; Cancel Match sends 2455, whose answer closes that prompt
        /// (as shown in English too); the round's result pushed after it (2456: won, streak 3, broke
        /// a streak of 2) is spoken.</summary>
        [Fact]
        public void DuelMatchIsCancelledAndTheResultSpoken()
        {
            GameRun run = GameRun.Run(Script(TalkToElder.Concat(new[] { "RightArrow", "UpArrow", "wait 1", "RightArrow" }).ToArray()),
                job: "Duel", editReplies: dir =>
                {
                    File.AppendAllText(Path.Combine(dir, "2451.txt"), "\npush 2452\nbyte 2\n");
                    File.WriteAllText(Path.Combine(dir, "2455.txt"), "push 2456\nbyte 3\nbyte 50\nbyte 3\nbyte 2\n");
                });

            Assert.Contains("Matching... Looking for an opponent. Click Cancel Match to exit the queue!", run.Said);
            Assert.Single(run.Requests(2455));
            Assert.Contains("Match cancelled", run.Said);
            Assert.Contains("3 consecutive victories. Breaking the opponent's winning streak of 2. You have earned 50 points", run.Said);
            Assert.Contains("Elder, 1 meters, 310, 300", run.Said);
        }

        /// <summary>Job 45, first recharge: an overview listing activity 1 (1832) adds the
        /// first-recharge tab and still reads the activity-value block after it (the lucky draw's
        /// fields follow only for activity 4); the tab asks for its state (1814 type 1), whose
        /// claimable reward is claimed (1815) and then spoken claimed.</summary>
        [Fact]
        public void WelfareFirstRechargeRewardIsClaimed()
        {
            GameRun run = GameRun.Run(Script(
                "Ctrl+F", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow"),
                job: "Welfare", editReplies: dir =>
                {
                    string file = Path.Combine(dir, "1832.txt");
                    File.WriteAllText(file, File.ReadAllText(file).Replace("byte 0\nbyte 0\nbyte 0\n", "byte 1\nrecord\nbyte 1\nend\nbyte 0\nbyte 0\n"));
                });

            Assert.Contains("Activity Rewards", run.Said);
            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(1814)).Binary);
            Assert.Single(run.Requests(1815));
            Assert.Contains("Claim successful", run.Said);
            Assert.Contains("Claimed", run.Said);
        }
    }
}
