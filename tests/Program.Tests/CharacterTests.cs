using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Character growth jobs: each opened from MyWorld's main menu.</summary>
    public class CharacterTests
    {
        /// <summary>EnterWorld, then RightArrow <paramref name="button"/> times along MyWorld's main
        /// menu and UpArrow on it, then the keys.</summary>
        internal static IEnumerable<string> FromMenu(int button, params string[] keys)
        {
            return GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", button)).Concat(new[] { "UpArrow", "wait 2" }).Concat(keys);
        }

        /// <summary>The named field of a request (null when it has none).</summary>
        internal static string Field(GameServer.Request request, string name)
        {
            return request.Fields.FirstOrDefault(f => f.Key == name).Value;
        }

        /// <summary>Job 16: the Role button opens Role, which speaks the attributes of the 1011 reply;
        /// renaming (name, confirmation, bank password 1032) sends 1016 and speaks the new name.</summary>
        [Fact]
        public void RoleSpeaksAttributesAndRenames()
        {
            GameRun run = GameRun.Run(FromMenu(2,
                "RightArrow", "RightArrow", "LeftArrow", "UpArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text Qingyun", "Return", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2", "LeftArrow"), job: "Role");

            Assert.Contains("HP 300, Max 300, MP 200, Max 200, Spiritual 10, Speed 20, Atk 137, Def 15", run.Said);
            Assert.Single(run.Requests(1032));
            Assert.Equal("Qingyun", Field(Assert.Single(run.Requests(1016)), "RoleName"));
            Assert.Contains("Rename successful", run.Said);
            Assert.Contains("Role Name Qingyun, click to change", run.Said);
        }

        /// <summary>Job 17: Role's title element opens Title with the titles of the 1031 reply;
        /// equipping one sends 1030 with its id; the handbook (TitleBook) speaks a title's text.</summary>
        [Fact]
        public void TitleEquipsAndHandbookDescribes()
        {
            GameRun run = GameRun.Run(FromMenu(2,
                "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "UpArrow", "RightArrow", "UpArrow", "RightArrow", "UpArrow", "wait 1",
                "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "UpArrow", "UpArrow"), job: "Title");

            Assert.Contains("Ascetic", run.Said);
            Assert.Equal(new byte[] { 131, 0 }, Assert.Single(run.Requests(1030)).Binary);
            Assert.Contains("Title Ascetic equipped", run.Said);
            Assert.Contains("A new friend of the immortals. Won in an event", run.Said);
        }

        /// <summary>Enhance (12th button) then its sub-button <paramref name="sub"/> (0 Equipment,
        /// 1 Skill, 2 War Spirit, 3 Life soul, 4 Spirit meridian).</summary>
        internal static IEnumerable<string> FromEnhance(int sub, params string[] keys)
        {
            return FromMenu(12, Enumerable.Repeat("RightArrow", sub).Concat(new[] { "UpArrow", "wait 2" }).Concat(keys).ToArray());
        }

        /// <summary>Job 18: Skill speaks the inner art of the 1551 reply; upgrading it sends 1553 with
        /// its id and speaks the new level; the talents of the 3071 reply are listed, and the
        /// special-talent pool (TalentList) opens.</summary>
        [Fact]
        public void SkillUpgradesInnerArtAndListsTalents()
        {
            GameRun run = GameRun.Run(FromEnhance(1,
                "UpArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "LeftArrow", "DownArrow", "DownArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow"), job: "Skill");

            Assert.Contains("Mystic Heart, Level 1, Max 1", run.Said);
            Assert.Equal(new byte[] { 0x51, 0x46, 0, 0, 0 }, Assert.Single(run.Requests(1553)).Binary);
            Assert.Contains("Mystic Heart upgraded to level 2", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Faction Talent List, Total of 2 items"));
            Assert.Contains("May strike once more", run.Said);
        }

        /// <summary>Job 19: Setting (F3), Function Settings, Skill Plan opens SkillPlanLayer with the
        /// plans of the 1569 reply; a move put in plan 3's first slot is saved (1570 with all plans)
        /// and the plan activated (1571 with its 1-based index).</summary>
        [Fact]
        public void SkillPlanSavesAndActivates()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[] { "F3", "wait 2", "UpArrow" }).Concat(Enumerable.Repeat("RightArrow", 12)).Concat(new[]
            {
                "UpArrow", "wait 2", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "wait 1", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "LeftArrow", "UpArrow", "wait 1",
            }), job: "SkillPlan");

            Assert.Contains("Plan 1,Activated", run.Said);
            Assert.Contains("Current order 1, skillYuxu Sword", run.Said);
            // Plans 1 and 3 hold move 18101 (0x46B5); plan 2 is empty.
            Assert.Equal(new byte[] { 3, 0, 0, 0, 1, 0, 0, 0, 0xB5, 0x46, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0xB5, 0x46, 0, 0 }, Assert.Single(run.Requests(1570)).Binary);
            Assert.Contains("The scheme has been saved successfully", run.Said);
            Assert.Equal(new byte[] { 3 }, Assert.Single(run.Requests(1571)).Binary);
            Assert.Contains("Set successfully", run.Said);
        }

        /// <summary>Job 20: Skill, Auxiliary, Alchemy, Start Alchemy opens Product with the recipes
        /// of the 1221 reply; a recipe speaks its materials against the herbs in the bag (1234,
        /// 1203); making it once (bank password 1032) sends 1223 with the pill and count and speaks
        /// the result.</summary>
        [Fact]
        public void AlchemyMakesAPill()
        {
            GameRun run = GameRun.Run(FromEnhance(1,
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 2",
                "RightArrow", "UpArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "Product");

            Assert.Single(run.Requests(1221));
            Assert.Contains("Rejuvenation Pill, Restores HP", run.Said);
            Assert.Contains("Lingzhi,Own10,Need2", run.Said);
            GameServer.Request make = Assert.Single(run.Requests(1223));
            Assert.Equal("101", Field(make, "ItemId"));
            Assert.Equal(new byte[] { 101, 0, 0, 0, 1 }, make.Binary);
            Assert.Contains("Successfully alchemy！Obtain 1 Rejuvenation Pill", run.Said);
        }

        /// <summary>Job 21: Equipment speaks the weapon of the 2300 reply; recasting it once (spirit
        /// from the bag, bank password) sends 2303, RecastResult compares the new stats with the old,
        /// and saving sends 2304, after which Equipment speaks the new stats.</summary>
        [Fact]
        public void EquipmentRecastsAndSaves()
        {
            GameRun run = GameRun.Run(FromEnhance(0,
                "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 2",
                "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow"), job: "Equipment");

            Assert.Contains("Green Blade, Lv10 Weapon", run.Said);
            GameServer.Request recast = Assert.Single(run.Requests(2303));
            Assert.Equal("1", Field(recast, "equipType"));
            Assert.Equal("1", Field(recast, "recastNum"));
            Assert.Contains("Atk+28  ", run.Said);
            Assert.Contains("Attack+22  ", run.Said);
            Assert.Equal("1", Field(Assert.Single(run.Requests(2304)), "IsSave"));
            Assert.Contains(run.Said, s => s.StartsWith("Current Attr , Green Blade Lv10") && s.Contains("Attack plus 28"));
        }

        /// <summary>Job 22: Backpack opens Bag with the items of 1234 and 1203 on their tabs; the
        /// pill's buttons are spoken with their labels; using it sends 1232 with its uuid and count,
        /// speaks the result, and the reply's count is spoken.</summary>
        [Fact]
        public void BagUsesAnItem()
        {
            GameRun run = GameRun.Run(FromMenu(14,
                "RightArrow", "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "RightArrow", "LeftArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 2",
                "DownArrow"), job: "Bag");

            Assert.Contains("Usable Items List, Total of 1 items", run.Said);
            Assert.Contains("Batch Use Button", run.Said);
            Assert.Contains("Rejuvenation Pill, Remaining 3", run.Said);
            // uuid "101" (length-prefixed), count 1, no other user.
            Assert.Equal(new byte[] { 3, (byte)'1', (byte)'0', (byte)'1', 1, 0, 0, 0, 0, 0, 0, 0 }, Assert.Single(run.Requests(1232)).Binary);
            Assert.Contains("Used successfully", run.Said);
            Assert.Contains("Rejuvenation Pill, Remaining 2", run.Said);
        }

        /// <summary>Job 29: Role's Member element opens HuiYuanExchange, which speaks the memberships
        /// of the 1024 reply; activating Silver (bank password) sends 1023 with its type and speaks
        /// the new expiry from the reply.</summary>
        [Fact]
        public void MembershipActivates()
        {
            GameRun run = GameRun.Run(FromMenu(2,
                "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 2",
                "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "HuiYuan");

            Assert.Contains("Gold VIP valid until: 2024/05/31 12:00", run.Said);
            Assert.Contains("Silver VIP not activated", run.Said);
            Assert.Equal("3", Field(Assert.Single(run.Requests(1023)), "VipType"));
            Assert.Contains("Silver VIP has been successfully activated and is valid until 2024/06/01 08:00", run.Said);
        }

        /// <summary>Job 16, faction change: the Elder's "Change faction" (2520) makes the server ask
        /// to confirm (3048 push, XianShi -1); confirming (bank password 1032) sends 3048 with the
        /// group and the reply's new faction is spoken; asked again, "View faction skills" opens
        /// SkillList with school 2's talent and moves.</summary>
        [Fact]
        public void FactionChangeConfirmsAndListsTheSchoolsSkills()
        {
            string[] toDialog = { "C", "wait 0.3", "UpArrow", "wait 5", "RightArrow", "wait 0.3", "UpArrow", "wait 2" };
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(toDialog).Concat(new[]
            {
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 3",
            }).Concat(toDialog).Concat(new[] { "RightArrow", "RightArrow", "UpArrow", "wait 2", "RightArrow", "UpArrow" }), job: "FactionChange");

            Assert.Contains("You are about to join the faction Yuehua Forest", run.Said);
            Assert.Single(run.Requests(1032));
            Assert.Equal(new byte[] { 2 }, Assert.Single(run.Requests(3048)).Binary);
            Assert.Contains("Congratulations, you have been transferred to the faction Yuehua Forest", run.Said);
            Assert.Contains("Faction Talent: Moon Heart, Heals more", run.Said);
            Assert.Contains("Moonlight Heal, Gold-based Type, Cooldown 2 rounds, Cost MP 4*Lv, Cost EP 10, Heals an ally", run.Said);
        }

        /// <summary>Job 16, a player's attributes: in a team, Meiling's answer to team chat (2709)
        /// carries her attribute link (2710 type 3); Space on it in the team channel sends 1566 with
        /// her id and PlayerAttr speaks the values of the reply.</summary>
        [Fact]
        public void AttributeLinkOpensPlayerAttr()
        {
            GameRun run = GameRun.Run(GameRun.EnterWorld.Concat(new[]
            {
                "Insert", "wait 1", "Return", "text hello", "Return", "wait 1", "RightArrow", "Space", "wait 2",
            }).Concat(Enumerable.Repeat("RightArrow", 10)), job: "PlayerAttr");

            Assert.Equal("20002", Field(Assert.Single(run.Requests(1566)), "RoleId"));
            Assert.Contains("Name: Meiling", run.Said);
            Assert.Contains("Power: 880", run.Said);
            Assert.Contains("HP: 420", run.Said);
            Assert.Contains("Attack: 140", run.Said);
        }

        /// <summary>Job 18: upgrading the move sends 1555 with its id; the details then read the
        /// next level's power from Skill_JY (18103), and the new level is spoken. Drawing talismans
        /// speaks the paper (item 10200) held, sends 1562 with the count and speaks those made.</summary>
        [Fact]
        public void SkillUpgradesMoveAndDrawsTalismans()
        {
            GameRun run = GameRun.Run(FromEnhance(1,
                "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "UpArrow", "wait 2", "LeftArrow"), job: "Skill");
            GameRun draw = GameRun.Run(FromEnhance(1,
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "Skill");

            Assert.Equal("18101", Field(Assert.Single(run.Requests(1555)), "ZhaoshiId"));
            Assert.Contains("Yuxu Sword upgraded to level 2", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Current Level 2 Upgrade requires role level:3 Upgrade Effect: Power +15"));
            Assert.Contains("Making Rune requires item 1, remaining 0, requires Immortal Coins 100, remaining Immortal Coins 1000", draw.Said);
            Assert.Equal(new byte[] { 1 }, Assert.Single(draw.Requests(1562)).Binary);
            Assert.Contains("Obtain 2 Demon Seal", draw.Said);
        }

        /// <summary>Job 22: selling the pill (it has a price) asks the quantity (the maximum, 3),
        /// confirms, and sends 1231 with its uuid, count and bank password; the LingStone of the
        /// reply against the 100 held tells a sale of 20.</summary>
        [Fact]
        public void BagSellsAnItem()
        {
            GameRun run = GameRun.Run(FromMenu(14,
                "RightArrow", "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "RightArrow", "Return", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "Bag");

            Assert.Contains("Selling 3 Rejuvenation Pill, expected to get 30 Lingshi. Confirm? Note: Items cannot be recovered!", run.Said);
            // uuid "101", count 3, the password's MD5 (length-prefixed strings).
            Assert.Equal(new byte[] { 3, (byte)'1', (byte)'0', (byte)'1', 3, 0, 0, 0, 32 }.Concat(System.Text.Encoding.ASCII.GetBytes("5ebe2294ecd0e0f08eab7690d2a6ee69")),
                Assert.Single(run.Requests(1231)).Binary);
            Assert.Contains("Sold successfully, obtained 20 Lingshi", run.Said);
        }

        /// <summary>Job 21: refining the weapon twice sends 2302 with its type; the first reply's
        /// refine level (2, from 1) is a success, the second's, unchanged, a failure.</summary>
        [Fact]
        public void EquipmentRefinesAndFails()
        {
            GameRun run = GameRun.Run(FromEnhance(0,
                "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "Return", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2",
                "Return", "wait 1", "RightArrow", "Return", "wait 2"), job: "Equipment");

            Assert.All(run.Requests(2302), r => Assert.Equal("1", Field(r, "EquipType")));
            Assert.Equal(2, run.Requests(2302).Count);
            Assert.Contains("Refine successful. Level  plus 1, Bonus 5%. Green Blade is now Refine Level 2.", run.Said);
            Assert.Contains("Refine failed. Level unchanged. Green Blade remains Refine Level 2.", run.Said);
        }

        /// <summary>Job 21: the Inlay tab shows its own panel (the panels in tab order) with the
        /// cost of EquipSet_JY; inlaying the soul stone sends 2306 with it, and the next cost is
        /// that of inlay level 1.</summary>
        [Fact]
        public void EquipmentInlaysAStone()
        {
            GameRun run = GameRun.Run(FromEnhance(0,
                "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2",
                "LeftArrow"), job: "Equipment");

            GameServer.Request inlay = Assert.Single(run.Requests(2306));
            Assert.Equal("1", Field(inlay, "EquipType"));
            Assert.Equal("21101", Field(inlay, "PropID"));
            Assert.Contains("Inlaid successful. Current Inlay Level 1. Attack Soul Stone Level 1.", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Inlay Attack Soul Stone to add 0%; Requires 2 Attack Soul Stone and 2000 Immortal Coins."));
        }

        /// <summary>Job 21: using the Soul Turning Bead (Item_JY 20100) in Bag opens ZhuanHun;
        /// the weapon's attack turned to speed asks the preview (3351) and, confirmed, converts it
        /// (3350), speaking the reply's values. Replies/ZhuanHun is laid over Equipment's.</summary>
        [Fact]
        public void EquipmentSoulTurns()
        {
            GameRun run = GameRun.Run(FromMenu(14,
                "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 2",
                "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "UpArrow", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "Equipment",
                editReplies: GameRun.LayOver("ZhuanHun"));

            // Equipment 1, attack (3) to speed (5).
            Assert.Equal(new byte[] { 1, 3, 5 }, Assert.Single(run.Requests(3351)).Binary);
            Assert.Contains("Attributes after Soul Turn: Mana 5 Speed 40 . Swipe up to confirm.", run.Said);
            Assert.Equal(new byte[] { 1, 3, 5, 32 }, Assert.Single(run.Requests(3350)).Binary.Take(4));
            Assert.Contains("Soul Bead used successfully. Green Blade's 22 points of Attack converted to 40 points of Speed", run.Said);
        }

        /// <summary>Job 22: an item without a price (Replies/BagDiscard over Skill's, whose research
        /// the reward reads) is discarded, not sold: 1231's LingStone 0 speaks the discard; the reward
        /// pushed after it (1233, CurrencyReward_JY 1) is spoken from its row and its Item1Rand.</summary>
        [Fact]
        public void BagDiscardsAndSpeaksAReward()
        {
            GameRun run = GameRun.Run(FromMenu(14,
                "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "Skill", editReplies: GameRun.LayOver("BagDiscard"));

            Assert.Contains("Are you sure to discard 3 Spirit Herb?", run.Said);
            Assert.Single(run.Requests(1231));
            Assert.Contains("Discard successfully", run.Said);
            Assert.Contains("Role EXP 50, Pet EXP 30, Cultivation experience 10, Immortal Coin 500, 2 Rejuvenation Pill, ", run.Said);
        }

        /// <summary>Job 21: Convert Stone with the one inlaid stone (Replies/EquipmentConvert) and one
        /// other stone of the weapon's SetType converts straight to it: 2308 with both ids, and the
        /// inlay text then lists the new stone.</summary>
        [Fact]
        public void EquipmentConvertsASoulStone()
        {
            GameRun run = GameRun.Run(FromEnhance(0,
                "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2", "LeftArrow"),
                job: "Equipment", editReplies: GameRun.LayOver("EquipmentConvert"));

            Assert.Contains("Converting stones reduces inlay level by 1. Are you sure you want to convert Attack Soul Stone Lv 1 on Green Blade to Defense Soul Stone?", run.Said);
            GameServer.Request convert = Assert.Single(run.Requests(2308));
            Assert.Equal("21101", Field(convert, "PropId"));
            Assert.Equal("21102", Field(convert, "TargetId"));
            Assert.Equal("1", Field(convert, "EquipType"));
            Assert.Contains("Stone conversion successful", run.Said);
            Assert.Contains(run.Said, s => s.Contains("Lv1 Defense Soul Stone"));
        }
    }
}
