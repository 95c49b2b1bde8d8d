using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Program.Tests
{
    /// <summary>Social jobs: chat, player card, friends, red packets, team, mail,
    /// marriage, mentor, voice messages.</summary>
    public class SocialTests
    {
        /// <summary>EnterWorld, then RightArrow <paramref name="button"/> times along MyWorld's main
        /// menu and UpArrow on it, then the keys.</summary>
        private static IEnumerable<string> FromMenu(int button, params string[] keys)
        {
            return GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", button)).Concat(new[] { "UpArrow", "wait 1" }).Concat(keys);
        }

        /// <summary>From MyWorld's Friend button into the friend list and on the friend Meiling's
        /// card (2706), then the keys.</summary>
        private static IEnumerable<string> ToCard(params string[] keys)
        {
            return FromMenu(7, new[] { "UpArrow", "wait 0.5", "UpArrow", "wait 0.5", "UpArrow", "wait 1" }.Concat(keys).ToArray());
        }

        private static string Field(GameServer.Request request, string name)
        {
            return request.Fields.FirstOrDefault(f => f.Key == name).Value;
        }

        private static string Text(GameServer.Request request)
        {
            return Encoding.UTF8.GetString(request.Binary);
        }

        /// <summary>Job 35: Mail lists the 1501 reply (and the 5004 push tells of new mail); opening
        /// a mail sends 1502 with its id and speaks its text and attachment; claiming sends 1505.</summary>
        [Fact]
        public void MailOpensAndClaimsAttachment()
        {
            GameRun run = GameRun.Run(FromMenu(15,
                "UpArrow", "wait 0.5", "UpArrow", "wait 1", "RightArrow", "RightArrow", "UpArrow", "DownArrow",
                "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "Mail");

            Assert.Contains("Received new email", run.Said);
            Assert.Contains("Festival gift-Unread", run.Said);
            Assert.Contains("mail-1", Text(run.Requests(1502)[0]));
            Assert.Contains("Happy festival, here are some coins", run.Said);
            Assert.Contains("Coins200", run.Said);
            Assert.Equal("mail-1", Field(Assert.Single(run.Requests(1505)), "EmailUUID"));
            Assert.Contains("Rewards claimed successfully", run.Said);
        }

        /// <summary>Job 32: Friend lists the friends of 1601 and, on its tab, the applications of
        /// 1604; accepting one sends 1605 with its id; a sworn-sibling request (1633) is agreed to.</summary>
        [Fact]
        public void FriendsListSpeaksAndApplicationIsAccepted()
        {
            GameRun run = GameRun.Run(FromMenu(7,
                "UpArrow", "wait 0.5", "UpArrow", "DownArrow", "DownArrow", "RightArrow", "UpArrow", "wait 0.5",
                "UpArrow", "UpArrow", "wait 1.5", "RightArrow", "UpArrow", "wait 1"), job: "Friends");

            Assert.Contains("Meiling, Yuxu Mountain, Level 1, Gender Male, Online, Double tap to view details", run.Said);
            Assert.Contains("Qingfeng, Yuxu Mountain, Level 1, Gender Male, Double tap to accept friend request", run.Said);
            Assert.Equal("20003", Field(Assert.Single(run.Requests(1605)), "UserID"));
            Assert.Contains("Approved", run.Said);
            Assert.Contains("Meiling requests a sworn team, with Meiling, Lanfeng members and the sworn title Cloud Siblings, do you agree? ", run.Said);
            Assert.Equal(new byte[] { 0x22, 0x4E, 0, 0, 1 }, Assert.Single(run.Requests(1633)).Binary);
        }

        /// <summary>Job 31: a friend's card (2706) speaks the reply's profile; Interact sends an emote
        /// to the world channel (2700, "id:target", type 6) and Report posts the report to the web API.</summary>
        [Fact]
        public void PlayerCardSendsEmoteAndReport()
        {
            GameRun run = GameRun.Run(ToCard(
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "RightArrow", "UpArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow",
                "DownArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1.5"), job: "PlayerCard");

            Assert.Equal(new byte[] { 0x22, 0x4E, 0, 0, 0 }, Assert.Single(run.Requests(2706)).Binary);
            Assert.Contains("Meiling, Level 1, Intimacy 30, Gender Male, School Yuxu Mountain, ID 20002, Faction Cloud Gang", run.Said);
            Assert.Equal("\u00091:Meiling\u0006", Text(Assert.Single(run.Requests(2700))));
            GameServer.Request report = Assert.Single(run.Received, r => r.Path == "game/Report/SubmitReport");
            Assert.Contains("\"targetid\":20002", report.Body);
            Assert.Contains("\"reason\":3", report.Body);
            Assert.Contains("Report successful, thank you for your feedback", run.Said);
        }

        /// <summary>Job 30 and the voice hotkeys: Ctrl+F3 joins the team's voice room, which tells
        /// the team (2709); chat (Insert) sends typed team chat (2709) and speaks the team's reply
        /// (2710), a system notice (5002) and a broadcast (5000, in the broadcast channel); the world
        /// channel refuses a role under level 10.</summary>
        [Fact]
        public void TeamChatSendsAndSpeaksAndWorldNeedsLevel10()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "Ctrl+F3", "wait 1.5", "Insert", "wait 1", "Return", "text hello team", "Return", "wait 1", "RightArrow",
                "Tab", "Tab", "Return", "text hi all", "Return", "wait 0.5", "Tab", "Tab", "Tab", "wait 0.3", "RightArrow",
            }), job: "Chat");

            List<GameServer.Request> team = run.Requests(2709);
            Assert.Equal(2, team.Count);
            Assert.Contains("I have joined the team voice chat", Text(team[0]));
            Assert.Contains("hello team", Text(team[1]));
            Assert.Contains("Team Meiling said Ready for the dungeon?", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Meiling：Ready for the dungeon?"));
            Assert.Contains("Level 10 required to send messages here", run.Said);
            Assert.Empty(run.Requests(2700));
            Assert.Contains("The dungeon opens at eight", run.Said);
            Assert.Equal("Broadcast Channel", run.Said[run.Said.Count - 3]);
            Assert.StartsWith("Herald：Meiling opened a treasure chest", run.Said[run.Said.Count - 2]);
        }

        /// <summary>Job 30 and voice messages: the card's Chat opens the private channel with the
        /// friend; typed text goes out in 2701, and holding F2 records a voice clip that the voice
        /// SDK stand-in uploads, whose file id goes out in 2701 as a voice message (type 1).</summary>
        [Fact]
        public void PrivateChatSendsTextAndVoiceMessage()
        {
            GameRun run = GameRun.Run(ToCard(
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "Return", "text hi Meiling", "Return", "wait 1", "hold F2 1.5", "wait 2"), job: "PlayerCard");

            Assert.Contains("Chatting with Meiling, please enter message", run.Said);
            List<GameServer.Request> sent = run.Requests(2701);
            Assert.Equal(2, sent.Count);
            Assert.Equal("\u0022N\0\0\u000Ahi Meiling\0", Text(sent[0]));
            byte[] voice = sent[1].Binary;
            Assert.Equal(4 + 1 + 32 + 1, voice.Length);
            Assert.Equal(1, voice[voice.Length - 1]);
        }

        /// <summary>Job 33: a red packet in the world channel (5003 after the level-10 role's world
        /// chat, 2700) is viewed with Space (1219 type 0) and opened (1219 type 1); the grab is
        /// spoken.</summary>
        [Fact]
        public void RedPacketFromWorldChatIsGrabbed()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "Insert", "wait 1", "Tab", "Tab", "Return", "text anyone there", "Return", "wait 1",
                "RightArrow", "Space", "wait 1.5", "UpArrow", "wait 1.5", "RightArrow",
            }), job: "RedPacket");

            Assert.Single(run.Requests(2700));
            Assert.Contains(run.Said, s => s.StartsWith("Meiling Sent a red packet"));
            List<GameServer.Request> packets = run.Requests(1219);
            Assert.Equal(new[] { "hb-1:0", "hb-1:1" }, packets.Select(r => Field(r, "ID") + ":" + Field(r, "Type")));
            Assert.Contains("Open Red Packet Button", run.Said);
            Assert.Contains("Congratulations, you grabbed 88 Immortal Coin", run.Said);
            Assert.Contains("Amount you got: 88", run.Said);
        }

        /// <summary>Job 33, sending: the bag's gang password red packet (1234/1203 at entry) is used
        /// after the bank password (1032); ChatHongbao sends the typed password in 1246.</summary>
        [Fact]
        public void RedPacketIsSentFromTheBag()
        {
            GameRun run = GameRun.Run(FromMenu(14,
                "UpArrow", "wait 0.3", "UpArrow", "wait 0.5", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1.5",
                "RightArrow", "Return", "text sesame", "Return", "RightArrow", "RightArrow", "RightArrow", "Return", "wait 1"), job: "RedPacket");

            Assert.Contains("Gang Password Red Packet, Remaining 1", run.Said);
            Assert.Single(run.Requests(1032));
            GameServer.Request sent = Assert.Single(run.Requests(1246));
            Assert.Equal(new[] { "20034", "1", "sesame" }, new[] { Field(sent, "ID"), Field(sent, "Type"), Field(sent, "Cipher") });
            Assert.Contains("Successfully sent red envelope", run.Said);
        }

        /// <summary>Job 34: Team speaks the members of 2550; its voice toggle joins the team's voice
        /// room (told to the team in 2709); the captain accepts an applicant (2551 with the id).</summary>
        [Fact]
        public void TeamJoinsVoiceAndAcceptsApplicant()
        {
            GameRun run = GameRun.Run(FromMenu(6,
                "DownArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "wait 0.5",
                "UpArrow", "wait 1"), job: "Team");

            Assert.Contains("Captain, Lanfeng, Yuxu Mountain, Lv.1 Current map: Map 1, Hosting", run.Said);
            Assert.Contains("Successfully joined the team for voice chat", run.Said);
            Assert.Contains("I have joined the team voice chat", Text(Assert.Single(run.Requests(2709))));
            Assert.Contains(run.Said, s => s.StartsWith("Qingfeng, Yuxu Mountain, Lv.1"));
            Assert.Equal("20003", Field(Assert.Single(run.Requests(2551)), "UserId"));
        }

        /// <summary>Job 34: Agree all sends 2551 for the applicant; the server leaves the applicant
        /// in the list (no 2550 follows), so the run ends once every applicant was sent and a second
        /// Agree all sends 2551 again.</summary>
        [Fact]
        public void TeamAgreeAllEndsWhenEveryApplicantWasSent()
        {
            GameRun run = GameRun.Run(FromMenu(6,
                "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "UpArrow", "wait 2",
                "LeftArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "UpArrow", "wait 1"), job: "Team");

            Assert.Equal(2, run.Said.Count(s => s == "Do you agree to the player characters in the application list in sequence until the team is full?"));
            Assert.Equal(new[] { "20003", "20003" }, run.Requests(2551).Select(r => Field(r, "UserId")));
        }

        /// <summary>Job 36: a proposal (3041) is accepted (3042); the spouse's quiz invitation (3049)
        /// is accepted (3050) and the quiz (3051) opens CoupleQuestion with the table's question;
        /// an answer goes out in 3052 and the partner's answer is spoken.</summary>
        [Fact]
        public void ProposalAcceptedAndCoupleQuizAnswered()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1.5", "RightArrow", "UpArrow", "wait 1.5",
            }), job: "Marriage");

            Assert.Contains("Meiling proposes to you, do you accept?", run.Said);
            Assert.Equal(new byte[] { 0x22, 0x4E, 0, 0, 1 }, Assert.Single(run.Requests(3042)).Binary);
            Assert.Contains("Meiling invites you for a tacit understanding test, do you accept?", run.Said);
            Assert.Equal(new byte[] { 0x22, 0x4E, 0, 0, 1 }, Assert.Single(run.Requests(3050)).Binary);
            Assert.Contains("Where did we first meet?", run.Said);
            byte answer = Assert.Single(Assert.Single(run.Requests(3052)).Binary);
            Assert.InRange(answer, 1, 3);
            Assert.Contains("The other party chose Fairyland Village", run.Said);
        }

        /// <summary>Job 37: an apprentice's request (1301, pushed with 1303 at entry) is accepted,
        /// sending 1302 with the pupil's id; the reply is spoken.</summary>
        [Fact]
        public void MentorAcceptsApprentice()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "RightArrow", "UpArrow", "wait 1" }), job: "Mentor");

            Assert.Contains("Xiaoyu hopes to learn from you, do you accept?", run.Said);
            Assert.Equal(new byte[] { 0x25, 0x4E, 0, 0, 1 }, Assert.Single(run.Requests(1302)).Binary);
            Assert.Contains("Lanfeng received Xiaoyu as an apprentice", run.Said);
        }

        /// <summary>Job 37, refusing: Cancel sends 1302 with agree 0, and the server's answer
        /// (Agree 0) is not spoken as an accepted apprentice.</summary>
        [Fact]
        public void MentorRefusalIsNotSpokenAsAccepted()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "RightArrow", "RightArrow", "UpArrow", "wait 1" }), job: "Mentor",
                editReplies: dir => File.WriteAllText(Path.Combine(dir, "1302.txt"), File.ReadAllText(Path.Combine(dir, "1302.txt")).Replace("byte 1", "byte 0")));

            Assert.Equal(new byte[] { 0x25, 0x4E, 0, 0, 0 }, Assert.Single(run.Requests(1302)).Binary);
            Assert.DoesNotContain("Lanfeng received Xiaoyu as an apprentice", run.Said);
        }

        /// <summary>Job 37, refusing a break: a request to end the tie (pushed 1304 with 1303 at
        /// entry) is refused, sending 1305 with agree 0, and the server's answer is not spoken as
        /// the tie ended.</summary>
        [Fact]
        public void MentorBreakRefusalIsNotSpokenAsEnded()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "RightArrow", "RightArrow", "UpArrow", "wait 1" }), job: "Mentor",
                editReplies: dir => File.WriteAllText(Path.Combine(dir, "1303.txt"), string.Join("\n",
                    "string ", "string ", "push 1304", "uint 20005", "string Xiaoyu", "byte 0", "byte 0")));

            Assert.Contains("Xiaoyu hopes to terminate the master disciple relationship with you, do you accept?", run.Said);
            Assert.Equal(new byte[] { 0x25, 0x4E, 0, 0, 0 }, Assert.Single(run.Requests(1305)).Binary);
            Assert.DoesNotContain("Lanfeng and Xiaoyu terminated master disciple relationship", run.Said);
        }

        /// <summary>Job 32 with job 10's item picker: the card's Gift opens SelectTool with the
        /// giftable bag item (1203); choosing it and a quantity sends 1625 after the bank password
        /// (1032), and the reply's count left is heard when the picker opens again. Edit Remark then
        /// sends 1631 (id, remark) without asking the password again.</summary>
        [Fact]
        public void GiftPickerSendsItemAndRemarkIsSaved()
        {
            GameRun run = GameRun.Run(ToCard(
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "text 1", "Return", "RightArrow", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1.5",
                "UpArrow", "wait 1", "DownArrow", "wait 0.5", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text Mei", "Return", "RightArrow", "Return", "wait 1"), job: "Pickers");

            Assert.Contains("Jade Flute, you have 3, A melodious jade flute, click to select", run.Said);
            Assert.Single(run.Requests(1032));
            GameServer.Request gift = Assert.Single(run.Requests(1625));
            Assert.Equal(new[] { "20002", "14001", "1" }, new[] { Field(gift, "FriendID"), Field(gift, "ItemUUID"), Field(gift, "ItemNum") });
            Assert.Contains("Gift sent successfully", run.Said);
            Assert.Contains("Jade Flute, you have 2, A melodious jade flute, click to select", run.Said);
            Assert.Equal(new byte[] { 0x22, 0x4E, 0, 0, 3, (byte)'M', (byte)'e', (byte)'i' }, Assert.Single(run.Requests(1631)).Binary);
            Assert.Contains("Successfully modified the remarks", run.Said);
        }

        /// <summary>Job 35: Claim all (1512) speaks the reply's count and gains; Claim attachment and
        /// delete mail sends 1511 with the mail's id and drops the mail from the list.</summary>
        [Fact]
        public void MailClaimAllAndClaimAndDelete()
        {
            GameRun run = GameRun.Run(FromMenu(15,
                "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1.5",
                "UpArrow", "wait 0.5", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "Mail");

            Assert.Single(run.Requests(1512));
            Assert.Contains("Successfully claimed 1 emails", run.Said);
            Assert.Contains("You have obtained the following via email: 300 Immortal Coin", run.Said);
            Assert.Equal("\u0006mail-1", Text(Assert.Single(run.Requests(1511))));
            Assert.Contains("Mail deleted successfully", run.Said);
        }

        /// <summary>Job 32: Confirm Add sends a role id in range as 1602 and other text as a name
        /// (1603); the card's Del Friend (1612, after the bank password) offers to block the id of
        /// the reply, which sends 1611.</summary>
        [Fact]
        public void FriendAddedByIdOrNameAndDeletedFriendBlocked()
        {
            GameRun run = GameRun.Run(FromMenu(7,
                "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "Return", "text 20005", "Return", "RightArrow", "UpArrow", "wait 1",
                "LeftArrow", "Return", "text Xiaoyu", "Return", "RightArrow", "UpArrow", "wait 1",
                "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow", "UpArrow", "wait 0.5", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1.5",
                "RightArrow", "Return", "wait 1"), job: "PlayerCard");

            Assert.Equal("20005", Field(Assert.Single(run.Requests(1602)), "UserID"));
            Assert.Equal("20005Xiaoyu", Field(Assert.Single(run.Requests(1603)), "NickName"));
            Assert.Equal("20002", Field(Assert.Single(run.Requests(1612)), "UserID"));
            Assert.Contains("Delete successfully, do you want to block it?", run.Said);
            Assert.Equal("20002", Field(Assert.Single(run.Requests(1611)), "UserID"));
            Assert.Contains("The player has been added to the blacklist", run.Said);
        }

        /// <summary>Job 32: the card's Favorite sends 3551 after the bank password (1032); without a
        /// reply the request fails, which is spoken, and its handler returns without an exception.</summary>
        [Fact]
        public void FavoriteRequestFailureIsSpoken()
        {
            GameRun run = GameRun.Run(ToCard(
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1.5"), job: "PlayerCard",
                editReplies: dir => File.Delete(Path.Combine(dir, "3551.txt")));

            Assert.Single(run.Requests(3551));
            Assert.Contains("No reply for action 3551", run.Said);
            Assert.DoesNotContain("FriendJyDec.OnAttentionFriend", run.Player.Errors);
        }

        /// <summary>Job 34: the card's Invite Team sends 2558; the invitee's acceptance (2559, Agree 1)
        /// is spoken, and another player's invitation (pushed 2558) is agreed to with 2559 (team id,
        /// inviter, 1).</summary>
        [Fact]
        public void TeamInviteSentAndReceived()
        {
            GameRun run = GameRun.Run(ToCard(
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1.5", "RightArrow", "Return", "wait 1"), job: "PlayerCard");

            Assert.Equal(new byte[] { 0x22, 0x4E, 0, 0 }, Assert.Single(run.Requests(2558)).Binary);
            Assert.Contains("Meiling accepted the invitation", run.Said);
            Assert.Contains("Qingfeng invites you to join the team, do you agree?", run.Said);
            Assert.Equal("\u0006team-9#N\0\0\u0001", Text(Assert.Single(run.Requests(2559))));
        }

        /// <summary>Job 34 with the blacklist: an invitation (pushed 2558) from a blocked player
        /// (1608 lists Qingfeng) is neither asked nor answered.</summary>
        [Fact]
        public void TeamInviteFromBlockedPlayerIsIgnored()
        {
            GameRun run = GameRun.Run(ToCard(
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1.5", "RightArrow", "Return", "wait 1"), job: "PlayerCard",
                editReplies: dir => File.WriteAllText(Path.Combine(dir, "1608.txt"), string.Join("\n",
                    "int 50", "int 1", "record", "int 20003", "string Qingfeng", "int 1", "byte 0", "datetime 2026-12-01 10:00:00", "int 1", "end")));

            Assert.Single(run.Requests(2558));
            Assert.DoesNotContain("Qingfeng invites you to join the team, do you agree?", run.Said);
            Assert.Empty(run.Requests(2559));
        }
    }
}
