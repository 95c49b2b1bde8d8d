using System.Linq;
using System.Text;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs 38-41: joining or creating a gang, the gang screen, the gang land and the gang
    /// wars. Replies/GangJoin has no gang at login; Replies/Gang has the gang Jade, led by the
    /// player (Lanfeng, 1001) with the member Muyun (2002).</summary>
    public class GangTests
    {
        /// <summary>The Gang button of the world map (13th main menu entry).</summary>
        private static readonly string[] GangButton = Enumerable.Repeat("RightArrow", 13).Concat(new[] { "wait 0.5", "UpArrow", "wait 3" }).ToArray();

        /// <summary>Confirm on the question UseItemPasswordSure asks, then the bank password
        /// prompt answered (1032 then runs the action).</summary>
        private static readonly string[] ConfirmWithPassword =
        {
            "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "UpArrow", "wait 2",
        };

        /// <summary>From the gang screen's first entry ("Return Gang", 2521) to the gang land, then
        /// C (the NPC list): its NPCs are Meditation Hall, Money Tree, Gang Totem, Practice Room
        /// Manager, Tonic Diet Room Manager, Gang Master, Welfare Director.</summary>
        private static readonly string[] GangLandNpcs = { "UpArrow", "wait 4", "C", "wait 0.5" };

        /// <summary>UpArrow on an NPC of the list: the player walks to it and its dialog opens.</summary>
        private static readonly string[] WalkTo = { "UpArrow", "wait 6" };

        private static string[] Script(params string[][] parts)
        {
            return GameRun.EnterWorld.Concat(parts.SelectMany(p => p)).ToArray();
        }

        private static string[] Keys(params string[] keys)
        {
            return keys;
        }

        private static string[] Right(int times)
        {
            return Enumerable.Repeat("RightArrow", times).ToArray();
        }

        /// <summary>Job 38: without a gang the Gang button offers to join; GangJoin asks for the gang
        /// ids (2984) and those gangs (2939), speaks them from the reply, and applying to one sends
        /// its id (2937). Refresh List asks for the ids again, and its empty reply empties the
        /// list.</summary>
        [Fact]
        public void JoinListSpeaksTheGangsAndAppliesToOne()
        {
            GameRun run = GameRun.Run(Script(GangButton,
                Keys("RightArrow", "UpArrow", "wait 3", "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1",
                    "DownArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "LeftArrow", "LeftArrow", "wait 0.5")), job: "GangJoin");

            Assert.Contains("You haven't joined a gang yet. You can choose to join an existing one or create your own.", run.Said);
            Assert.Equal("g1;g2;", Encoding.UTF8.GetString(Assert.Single(run.Requests(2939)).Binary).Substring(1));
            Assert.Contains("Azure, Leader Bolan, Level 3, Members 12, Limit 50, click to apply.", run.Said);
            Assert.Contains("g1", Assert.Single(run.Requests(2937)).Fields.Where(f => f.Key == "FactionId").Select(f => f.Value));
            Assert.Contains("The application to join the gang has been sent out", run.Said);
            Assert.Equal(2, run.Requests(2984).Count);
            Assert.Contains("Gang List, Empty", run.Said);
        }

        /// <summary>Job 38: creating a gang asks for its name and the bank password, sends the name
        /// (2936), and then asks for the new gang's info (2931 again).</summary>
        [Fact]
        public void CreateGangSendsTheNameAndLoadsTheGang()
        {
            GameRun run = GameRun.Run(Script(GangButton,
                Keys("RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "text Jade", "Return", "RightArrow", "UpArrow", "wait 1"),
                ConfirmWithPassword), job: "GangJoin");

            Assert.Contains("Creating a gang requires 888 immortal stones. Please enter the name of the gang to confirm creation:", run.Said);
            Assert.Contains("Jade", Assert.Single(run.Requests(2936)).Fields.Where(f => f.Key == "FactionName").Select(f => f.Value));
            Assert.Contains("Successfully created a gang", run.Said);
            Assert.Equal(2, run.Requests(2931).Count);
        }

        /// <summary>Job 39: in a gang the Gang button opens GangJy, which asks for the gang (2931),
        /// the member ids (2932) and the members (2933) and speaks them; kicking Muyun (bank
        /// password) sends his id (2974, an Action written for it) and the reply removes him.</summary>
        [Fact]
        public void GangScreenSpeaksTheMembersAndKicksOne()
        {
            GameRun run = GameRun.Run(Script(GangButton,
                Keys("RightArrow", "UpArrow", "DownArrow", "RightArrow", "UpArrow", "RightArrow", "UpArrow", "wait 0.5"),
                Right(5), Keys("UpArrow", "wait 1"), ConfirmWithPassword), job: "Gang");

            Assert.Contains("Gang Name Jade, click to change", run.Said);
            Assert.Contains("Muyun, Member, Level 1, Ice & Fire Contribution 4, Current Contrib 120, Weekly Contrib 20, Total Contrib 400, Online, Joined 2024-04-02, Click for actions", run.Said);
            Assert.Contains("Kick Out Button", run.Said);
            Assert.Contains("2002", Assert.Single(run.Requests(2974)).Fields.Where(f => f.Key == "UserId").Select(f => f.Value));
            Assert.Contains("Muyun has been kicked out of the gang", run.Said);
        }

        /// <summary>Job 39: the master's Gift Codes button (bank password) asks for page 1 (3009),
        /// GiftCode opens with the reply's counts and codes, and marking an unmarked code sends it
        /// with flag 1 (3010).</summary>
        [Fact]
        public void GiftCodesOpenFromTheGangScreenAndMarkACode()
        {
            GameRun run = GameRun.Run(Script(GangButton, Right(10),
                Keys("UpArrow", "wait 1", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "UpArrow", "wait 2",
                    "RightArrow", "UpArrow", "UpArrow", "wait 1")), job: "Gang");

            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(3009)).Binary);
            Assert.Contains("Total 2, Redeemed 0, Marked 1, Unmarked 1", run.Said);
            Assert.Contains("GC-1111, Unmarked, click to mark", run.Said);
            Assert.Equal("GC-1111\u0001", Encoding.UTF8.GetString(Assert.Single(run.Requests(3010)).Binary).Substring(1));
        }

        /// <summary>Job 40: "Return Gang" enters the gang land (2521, map 101), whose BangPai asks for
        /// the activities (2960) and buildings (2941) and lists its NPCs; the Welfare Director pays
        /// the wage (2972), spoken from the reply.</summary>
        [Fact]
        public void GangLandWelfareDirectorPaysTheWage()
        {
            GameRun run = GameRun.Run(Script(GangButton, GangLandNpcs, Right(6), WalkTo,
                Keys("RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "UpArrow", "wait 1")), job: "Gang");

            Assert.Contains("101", Assert.Single(run.Requests(2521)).Fields.Where(f => f.Key == "MapId").Select(f => f.Value));
            Assert.Single(run.Requests(2960));
            Assert.Single(run.Requests(2941));
            Assert.Contains("Welfare Director, 15 meters, 90, 75", run.Said);
            Assert.Single(run.Requests(2972));
            Assert.Contains("Gain 1500 EXP, 800 Immortal Coins", run.Said);
        }

        /// <summary>Job 40: the Tonic Diet Room Manager's shop (ShopJy3) lists the dishes (2946) with
        /// their GuildFood_JY prices and buys one (quantity, confirmation, bank password: 2947).</summary>
        [Fact]
        public void TonicDietRoomSellsADish()
        {
            GameRun run = GameRun.Run(Script(GangButton, GangLandNpcs, Right(4), WalkTo,
                Keys("RightArrow", "UpArrow", "wait 2", "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1"),
                ConfirmWithPassword), job: "Gang");

            Assert.Contains("Tonic Dish, Price 50 Gang Contribution, Stock 4, A dish of the tonic diet room", run.Said);
            Assert.Contains("Buying 1 Tonic Dish costs 50 Gang Contribution. Confirm?", run.Said);
            Assert.Contains("1", Assert.Single(run.Requests(2947)).Fields.Where(f => f.Key == "MedicineId").Select(f => f.Value));
            Assert.Contains("Purchase successful", run.Said);
        }

        /// <summary>Job 40: a quantity typed above a byte's range (300) is bought as 255 at the
        /// Tonic Diet Room, the amount its confirmation speaks, not wrapped when 2947 sends it as a
        /// byte.</summary>
        [Fact]
        public void TonicDietRoomCutsATypedQuantityToAByte()
        {
            GameRun run = GameRun.Run(Script(GangButton, GangLandNpcs, Right(4), WalkTo,
                Keys("RightArrow", "UpArrow", "wait 2", "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "Return", "Backspace", "text 300", "Return",
                    "RightArrow", "RightArrow", "UpArrow", "wait 1"),
                ConfirmWithPassword), job: "Gang", editReplies: dir => System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "2960.txt"), "int 20000\nint 0\n"));

            Assert.Contains("Buying 255 Tonic Dish costs 12750 Gang Contribution. Confirm?", run.Said);
            Assert.Contains("255", Assert.Single(run.Requests(2947)).Fields.Where(f => f.Key == "Num").Select(f => f.Value));
        }

        /// <summary>Job 41: the Gang Master's Mirror Fate asks for the battle (3001), opens MirrorFate
        /// with both gangs of the reply and the stages (3002), and challenging a free stage sends
        /// 3003.</summary>
        [Fact]
        public void MirrorFateShowsBothGangsAndChallengesAStage()
        {
            GameRun run = GameRun.Run(Script(GangButton, GangLandNpcs, Right(5), WalkTo,
                Keys("RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 3"),
                Right(6), Keys("UpArrow", "RightArrow", "UpArrow", "wait 1")), job: "Gang");

            Assert.Contains("My Gang:Jade(Lv.1) My Score:120 My Attempts:3", run.Said);
            Assert.Contains("Enemy Gang:Crimson(Lv.2) Enemy Score:90 Enemy Attempts:4", run.Said);
            Assert.Equal(3, run.Requests(3002).Count);
            Assert.Contains("Stage 1Defeated, Enemy side gained 10 pointsCleared by Chen, Level 1", run.Said);
            Assert.Single(run.Requests(3003));
            Assert.Contains("Enter Battle", run.Said);
        }

        /// <summary>Job 41: the gang screen's Gang Events asks for page 1 (2986) and GangNews speaks
        /// the events of the reply.</summary>
        [Fact]
        public void GangEventsSpeakTheNews()
        {
            GameRun run = GameRun.Run(Script(GangButton, Right(4), Keys("UpArrow", "wait 2", "UpArrow", "RightArrow")), job: "Gang");

            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(2986)).Binary);
            Assert.Contains("Gang Events List, Total of 2 items", run.Said);
            Assert.Contains("Jade won the Mirror Fate against Crimson", run.Said);
            Assert.Contains("Muyun joined the gang", run.Said);
        }

        /// <summary>Job 39: Applications asks for the applicants (2940) and speaks them; accepting
        /// Qingyi (bank password) sends her id with Agree 1 (2938), and the reply's Agree 1 speaks
        /// the recruitment and asks for the new member (2933 again).</summary>
        [Fact]
        public void ApplicationsSpeakTheApplicantsAndAcceptOne()
        {
            GameRun run = GameRun.Run(Script(GangButton, Right(11),
                Keys("UpArrow", "wait 1", "UpArrow", "UpArrow", "wait 0.5", "UpArrow", "wait 1",
                    "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "UpArrow", "wait 2")), job: "Gang");

            Assert.Single(run.Requests(2940));
            Assert.Contains("Qingyi, Level 1, School Yuxu Mountain, Gender F, Arena Cup 7, Applied 05-06 10:30, Click to operate", run.Said);
            GameServer.Request accept = Assert.Single(run.Requests(2938));
            Assert.Contains("3003", accept.Fields.Where(f => f.Key == "UserId").Select(f => f.Value));
            Assert.Contains("1", accept.Fields.Where(f => f.Key == "Agree").Select(f => f.Value));
            Assert.Contains("Recruitment successful, Qingyi is now a member.", run.Said);
            Assert.Equal(2, run.Requests(2933).Count);
        }

        /// <summary>Job 39: a plain member (the reply's FactionJob 5) is offered only "Leave Gang" on
        /// himself; confirming with the bank password sends it (2979) and the reply is spoken.</summary>
        [Fact]
        public void MemberLeavesTheGang()
        {
            GameRun run = GameRun.Run(Script(GangButton,
                Keys("RightArrow", "UpArrow", "DownArrow", "RightArrow", "UpArrow", "UpArrow", "wait 0.5", "UpArrow", "wait 1"),
                ConfirmWithPassword), job: "Gang", editReplies: dir =>
                {
                    // Lanfeng becomes a member and Muyun the master.
                    string file = System.IO.Path.Combine(dir, "2933.txt");
                    System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file)
                        .Replace("byte 5\n", "byte 0\n").Replace("byte 1\n", "byte 5\n").Replace("byte 0\n", "byte 1\n"));
                });

            Assert.Contains("Lanfeng, Member, Level 1, Ice & Fire Contribution 10, Current Contrib 300, Weekly Contrib 50, Total Contrib 900, Online, Joined 2024-03-01, Click for actions", run.Said);
            Assert.Contains("Leave Gang Button", run.Said);
            Assert.Contains("Confirm to leave the Gang?", run.Said);
            Assert.Contains("5ebe2294ecd0e0f08eab7690d2a6ee69", Assert.Single(run.Requests(2979)).Fields.Where(f => f.Key == "BankPwd").Select(f => f.Value));
            Assert.Contains("You quit the gang", run.Said);
        }

        /// <summary>Job 40: with the Celebration for All in the activity list (2960, its
        /// GuildActivity_JY row), the master sets its opening day at the Welfare Director (2961).</summary>
        [Fact]
        public void WelfareDirectorSetsTheCelebrationDay()
        {
            GameRun run = GameRun.Run(Script(GangButton, GangLandNpcs, Right(6), WalkTo,
                Keys("RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1")),
                job: "Gang", editReplies: dir => System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "2960.txt"),
                    "int 300\nint 1\nrecord\nushort 1\nbyte 1\ndatetime 2027-01-04 20:00:00\nend\n"));

            Assert.Contains("Please choose which day of the week to open.", run.Said);
            GameServer.Request open = Assert.Single(run.Requests(2961));
            Assert.Equal(new[] { "1", "0", "1" }, new[] { "ActivityId", "Hour", "Weekday" }.Select(k => open.Fields.Single(f => f.Key == k).Value));
            Assert.Contains("Successfully started the activity", run.Said);
        }

        /// <summary>Job 41: the Gang Master's Ice-Fire Battle "Enter" asks for the battle (3006) and
        /// speaks the enemy gang and times; the tower scores pushed with it (3008) are read from
        /// each faction's own tower list.</summary>
        [Fact]
        public void IceFireBattleSpeaksTheEnemyGang()
        {
            GameRun run = GameRun.Run(Script(GangButton, GangLandNpcs, Right(5), WalkTo,
                Keys("RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1")), job: "Gang");

            Assert.Single(run.Requests(3006));
            Assert.Contains("This battle against 3 level gang Crimson. Start time: 05/06 10:30 End time: 05/06 11:30", run.Said);
            Assert.DoesNotContain("OnGetDuoQiTower", run.Player.Errors);
        }
    }
}
