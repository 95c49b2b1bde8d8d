using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Program.Tests
{
    /// <summary>Character growth jobs (issue 10): each opened from MyWorld's main menu.</summary>
    public class CharacterTests
    {
        /// <summary>EnterWorld, then RightArrow <paramref name="button"/> times along MyWorld's main
        /// menu and UpArrow on it, then the keys.</summary>
        private static IEnumerable<string> FromMenu(int button, params string[] keys)
        {
            return GameRun.EnterWorld.Concat(Enumerable.Repeat("RightArrow", button)).Concat(new[] { "UpArrow", "wait 2" }).Concat(keys);
        }

        /// <summary>The named field of a request (null when it has none).</summary>
        private static string Field(GameServer.Request request, string name)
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
        private static IEnumerable<string> FromEnhance(int sub, params string[] keys)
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

        /// <summary>Job 22: Backpack opens Bag with the items of 1234 and 1203 on their tabs; using
        /// the pill sends 1232 with its uuid and count, speaks the result, and the reply's count
        /// is spoken.</summary>
        [Fact]
        public void BagUsesAnItem()
        {
            GameRun run = GameRun.Run(FromMenu(14,
                "RightArrow", "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 2",
                "DownArrow"), job: "Bag");

            Assert.Contains("Usable Items List, Total of 1 items", run.Said);
            Assert.Contains("Rejuvenation Pill, Remaining 3", run.Said);
            // uuid "101" (length-prefixed), count 1, no other user.
            Assert.Equal(new byte[] { 3, (byte)'1', (byte)'0', (byte)'1', 1, 0, 0, 0, 0, 0, 0, 0 }, Assert.Single(run.Requests(1232)).Binary);
            Assert.Contains("Used successfully", run.Said);
            Assert.Contains("Rejuvenation Pill, Remaining 2", run.Said);
        }

        /// <summary>Support (11th button) then its sub-button <paramref name="sub"/> (0 Pet,
        /// 1 Children, 2 Partner, 3 Mount).</summary>
        private static IEnumerable<string> FromSupport(int sub, params string[] keys)
        {
            return FromMenu(11, Enumerable.Repeat("RightArrow", sub).Concat(new[] { "UpArrow", "wait 2" }).Concat(keys).ToArray());
        }

        /// <summary>Job 23: Pet speaks the pet of the 2600 reply and its stats; Rest sends 2606 with
        /// its uuid and the reply's state is spoken; Pet closed (Down) and opened again, its handbook
        /// (PetWiki) lists the pets of the table.</summary>
        [Fact]
        public void PetRestsAndHandbookLists()
        {
            GameRun run = GameRun.Run(FromSupport(0,
                "UpArrow", "UpArrow", "wait 1", "RightArrow", "LeftArrow", "UpArrow", "wait 1", "DownArrow",
                "DownArrow", "wait 1", "UpArrow", "wait 2", "RightArrow", "RightArrow", "UpArrow", "wait 2", "RightArrow"), job: "Pet");

            Assert.Contains("Ahu, Level 3, Fighting", run.Said);
            Assert.Contains("Ahu, Lv 3, HP 120/120, MP 50/50, Exp 40 Next 200, Spirit 25, Speed 18, Atk 30, Def 12, Life Immortal", run.Said);
            Assert.Equal("pet-1", Field(Assert.Single(run.Requests(2606)), "UUID"));
            Assert.Contains("Ahu, Level 3, Resting", run.Said);
            Assert.Contains("Spirit Fox", run.Said);
        }

        /// <summary>Job 24: Mount (HorseRiding) speaks the mount of the 2900 reply and its stats;
        /// Ride sends 2905 with its uuid and speaks the reply's state; the handbook (HorseWiki) lists the
        /// mounts.</summary>
        [Fact]
        public void MountRides()
        {
            GameRun run = GameRun.Run(FromSupport(3,
                "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "DownArrow", "DownArrow", "RightArrow", "UpArrow", "wait 2", "RightArrow"), job: "Horse");

            Assert.Contains("White Horse, Star 1 Level 2, Resting", run.Said);
            Assert.Contains(run.Said, s => s.Contains("Mount Stats, Move Speed 5, Mana 22, HP Max 110, MP Max 55"));
            Assert.Equal("horse-1", Field(Assert.Single(run.Requests(2905)), "HorseUUID"));
            Assert.Contains("Riding", run.Said);
            Assert.Contains("Red Hare", run.Said);
        }

        /// <summary>Job 25: Partner lists the partners of the 3022 reply by state and speaks the
        /// chosen one's stats (3020); Rest sends 3024 and the partner turns undeployed; Equip opens
        /// PattnerEquipment with the partner's equipment.</summary>
        [Fact]
        public void PartnerRestsAndShowsEquipment()
        {
            GameRun run = GameRun.Run(FromSupport(2,
                "RightArrow", "LeftArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "LeftArrow", "LeftArrow", "LeftArrow", "LeftArrow",
                "UpArrow", "wait 1", "DownArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 2"), job: "Partner");

            Assert.Contains("Xiaoqing, Deployed, Yuxu Mountain, Female", run.Said);
            Assert.Contains("Lingfeng, Undeployed, Yuxu Mountain, Male", run.Said);
            Assert.Equal("25", Field(Assert.Single(run.Requests(3020)), "PattnerID"));
            Assert.Contains("Power 512", run.Said);
            GameServer.Request rest = Assert.Single(run.Requests(3024));
            Assert.Equal("25", Field(rest, "PattnerID"));
            Assert.Equal("0", Field(rest, "Active"));
            Assert.Contains("Rest Success", run.Said);
            Assert.Contains("Xiaoqing, Undeployed, Yuxu Mountain, Female", run.Said);
            Assert.Contains("Green Blade Lv.10 Weapon", run.Said);
        }

        /// <summary>Job 26: the child that follows the role (4001 CheckFollowing at entry) opens on
        /// Children (4001 Check with its uuid) and Kid speaks the reply's data; Raise, Study sends
        /// 4001 Learn and speaks the result.</summary>
        [Fact]
        public void ChildOpensAndStudies()
        {
            GameRun run = GameRun.Run(FromSupport(1, "RightArrow", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "wait 1"), job: "Kid");

            byte[] kid = { 5, (byte)'k', (byte)'i', (byte)'d', (byte)'-', (byte)'1' };
            List<GameServer.Request> operations = run.Requests(4001);
            Assert.Equal(3, operations.Count);
            // Operation, food type, uuid: CheckFollowing at entry, Check, Learn.
            Assert.Equal(new byte[] { 9, 0, 0 }, operations[0].Binary);
            Assert.Equal(new byte[] { 5, 0 }.Concat(kid), operations[1].Binary);
            Assert.Equal(new byte[] { 1, 0 }.Concat(kid), operations[2].Binary);
            Assert.Contains("Xiaobao, level 5, Yuxu Mountain, power 260, click to rename", run.Said);
            Assert.Contains("Spirit aptitude 1200, fed 2 times; HP aptitude 1100, fed 1 times; Speed aptitude 1000, fed 0 times", run.Said);
            Assert.Contains("Successfully learn", run.Said);
        }

        /// <summary>Job 27: with fly-up on (1014 ClientUI bit 4), Life soul opens Soul with the grids
        /// of the 3254 reply and the souls in the bag; equipping one sends 3252 with its soul id and
        /// the grid of the reply then speaks it.</summary>
        [Fact]
        public void LifeSoulEquips()
        {
            GameRun run = GameRun.Run(FromEnhance(3,
                "wait 1", "RightArrow", "UpArrow", "DownArrow", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "wait 1", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 2", "DownArrow", "LeftArrow", "LeftArrow", "UpArrow", "RightArrow"), job: "Soul");

            Assert.Contains("Bluebird Soul, Raises attack, click to unequip", run.Said);
            Assert.Contains("Remaining Soul Crystals 300, Decompose souls to get more", run.Said);
            Assert.Contains("Tiger Dragon Soul, Raises HP, Remaining 1", run.Said);
            Assert.Equal("27002", Field(Assert.Single(run.Requests(3252)), "SoulId"));
            Assert.Contains("Equipped successfully", run.Said);
            Assert.Contains("Tiger Dragon Soul, Raises HP, click to unequip", run.Said);
        }

        /// <summary>Job 28: a level 80 role (1014, 1011) opens WarSpiritLayer with the spirits of the
        /// 4050 reply; equipping the unequipped one sends 4051 (action 1, its uuid twice) and its
        /// grid then speaks it.</summary>
        [Fact]
        public void WarSpiritEquips()
        {
            GameRun run = GameRun.Run(FromEnhance(2,
                "RightArrow", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 2",
                "DownArrow", "LeftArrow", "LeftArrow", "UpArrow", "RightArrow"), job: "WarSpirit");

            Assert.Contains("Command 30, Used 10 Button. Equipping War Spirits consumes Command. Cannot equip if Command is insufficient.", run.Said);
            Assert.Contains("Equip White Tiger War Spirit?", run.Said);
            // Action 1 (equip), uuid "ws-2" twice.
            Assert.Equal(new byte[] { 1, 4, (byte)'w', (byte)'s', (byte)'-', (byte)'2', 4, (byte)'w', (byte)'s', (byte)'-', (byte)'2' }, Assert.Single(run.Requests(4051)).Binary);
            Assert.Contains("Equip successful", run.Said);
            Assert.Contains("Command 30, Used 20 Button. Equipping War Spirits consumes Command. Cannot equip if Command is insufficient.", run.Said);
            Assert.Contains("White Tiger, B-grade Water War Spirit, Level: 1, click to operate", run.Said);
        }

        /// <summary>Job 28, spirit meridian: LingMai speaks the acupoints by the level of the 4053
        /// reply; breaking through the next one (bank password) sends 4054 and speaks the result.</summary>
        [Fact]
        public void SpiritMeridianBreaksThrough()
        {
            GameRun run = GameRun.Run(FromEnhance(4,
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2", "LeftArrow", "RightArrow"), job: "WarSpirit");

            Assert.Single(run.Requests(4053));
            Assert.Contains("Guanyuan, Breached", run.Said);
            Assert.Contains("Shimen, Ready", run.Said);
            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(4054)).Binary);
            Assert.Contains("Breakthrough successful", run.Said);
            Assert.Contains("Shimen, Breached", run.Said);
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
    }
}
