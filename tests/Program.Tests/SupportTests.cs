using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Program.Tests.CharacterTests;

namespace Program.Tests
{
    /// <summary>Character growth jobs under Support and Enhance: pets, mounts, partners,
    /// children, life souls, war spirits and the spirit meridian (a class of their own, so they run
    /// beside CharacterTests).</summary>
    public class SupportTests
    {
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
        /// 4001 Learn and speaks the result; Skills lists the reply's skills; Equipment (2609) lists
        /// the child's equipment, where Refine (bank password 1032) sends 2611 with the child's uuid
        /// and speaks the result, and Convert Stone on an item without stones says so.</summary>
        [Fact]
        public void ChildOpensAndStudies()
        {
            GameRun run = GameRun.Run(FromSupport(1, "RightArrow", "RightArrow", "RightArrow", "UpArrow", "UpArrow", "wait 1",
                "DownArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "RightArrow", "DownArrow",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "LeftArrow", "UpArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2",
                "DownArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1"), job: "Kid");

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
            Assert.Contains("Yuxu Sword", run.Said);
            Assert.Contains("Moon Slash", run.Said);
            Assert.Contains("Copper Collar, refine level 2", run.Said);
            Assert.Contains("Safety Amulet, refine level 0", run.Said);
            GameServer.Request refine = Assert.Single(run.Requests(2611));
            Assert.Equal("kid-1", Field(refine, "PetUUID"));
            Assert.Equal("21", Field(refine, "EquipType"));
            Assert.Contains("Refine success! Copper Collar Refine Lv is 3", run.Said);
            Assert.Contains("No Soul Stones to convert", run.Said);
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

        /// <summary>Jobs 23 and 24: a mount's Upgrade speaks the Star Souls held (Item_JY 12302), sends
        /// 2902 and speaks the reply's growth; Comprehend speaks the cost and rate of the next skill
        /// (MountSkillStudy_JY), sends 2903 and speaks the skill of the reply; releasing a pet or a
        /// mount offers the Spirit Stones of its ReleaseMountsPet_JY row; after both confirmations (and
        /// the bank password) it sends 2614 / 2908 with its uuid, speaks the stones gained from the
        /// reply's total and empties the list.</summary>
        [Fact]
        public void MountUpgradesComprehendsAndPetAndMountRelease()
        {
            GameRun pet = GameRun.Run(FromSupport(0, "UpArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 2", "RightArrow"), job: "Pet");
            GameRun mount = GameRun.Run(FromSupport(3, "RightArrow", "UpArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 2",
                "LeftArrow", "LeftArrow", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 2"), job: "Horse");

            Assert.Contains("Get 50 Spirit Stones", pet.Said);
            Assert.Equal("pet-1", Field(Assert.Single(pet.Requests(2614)), "UUID"));
            Assert.Contains("Release successfully, obtain 50 Spirit Stone", pet.Said);
            Assert.Contains("Pet List, Empty", pet.Said);
            Assert.Contains(mount.Said, t => t.Contains("You have 0 Star Souls."));
            GameServer.Request upgrade = Assert.Single(mount.Requests(2902));
            Assert.Equal("horse-1", Field(upgrade, "HorseUUID"));
            Assert.Equal("1", Field(upgrade, "Times"));
            Assert.Contains("Upgrade successful. Current Lv.2, Growth 60", mount.Said);
            Assert.Contains("Comprehend skill for this mount? Consumes 20 Moon Souls per try with 40% success rate. Confirm?", mount.Said);
            Assert.Equal("1", Field(Assert.Single(mount.Requests(2903)), "Times"));
            Assert.Contains("Comprehend success! Activated skill 2 Gale: Moves faster", mount.Said);
            Assert.Contains("Are you sure you want to release White Horse (1 Star Lv.2) and get 80 Spirit Stones? It cannot be recovered.", mount.Said);
            Assert.Equal("horse-1", Field(Assert.Single(mount.Requests(2908)), "UUID"));
            Assert.Contains("Release successfully, obtain 80 Spirit Stone", mount.Said);
            Assert.Contains("Mount List, Empty", mount.Said);
        }

        /// <summary>Job 25: PattnerEquipment speaks its function tabs by name; Forge (confirmation,
        /// bank password) sends 3023 with the partner id and the equipment type and speaks the result.</summary>
        [Fact]
        public void PartnerEquipmentTabsForge()
        {
            GameRun run = GameRun.Run(FromSupport(2,
                "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 2", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2"), job: "Partner");

            Assert.Contains("Information Toggle, Selected", run.Said);
            Assert.Contains("Forge Toggle, Not selected", run.Said);
            Assert.Contains("Confirm to forge equipment Green Blade?", run.Said);
            // Partner 25, equipment type 1 (weapon).
            Assert.Equal(new byte[] { 25, 1 }, Assert.Single(run.Requests(3023)).Binary);
            Assert.Contains(run.Said, t => t.StartsWith("Forging successful."));
        }

        /// <summary>Job 23: a mortal pet (Replies/PetFeed over Pet's): its exp (Add Exp) takes a
        /// type-14 pill from the bag and sends 2607 with both uuids, the reply's exp is spoken; its
        /// life (feed) takes a type-15 fruit and sends 2602 with the fruit's id, the reply's life is
        /// spoken; Release's first option sends 2605 and speaks the pill's exp.</summary>
        [Fact]
        public void PetEatsExpFeedsAndReleasesForAPill()
        {
            GameRun run = GameRun.Run(FromSupport(0, new[] { "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1" }
                .Concat(Enumerable.Repeat("RightArrow", 6)).Concat(new[] { "UpArrow", "wait 1", "UpArrow", "wait 2", "DownArrow", "wait 1", "LeftArrow", "RightArrow" })
                .Concat(Enumerable.Repeat("RightArrow", 8)).Concat(new[] { "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "Return", "text secret", "Return",
                "RightArrow", "Return", "wait 2", "DownArrow", "wait 1", "LeftArrow", "RightArrow" }).ToArray()), job: "Pet", editReplies: GameRun.LayOver("PetFeed"));
            GameRun release = GameRun.Run(FromSupport(0, new[] { "UpArrow", "wait 1", "UpArrow", "wait 1" }.Concat(Enumerable.Repeat("RightArrow", 7))
                .Concat(new[] { "Return", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "text secret",
                "Return", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 2", "RightArrow" }).ToArray()), job: "Pet", editReplies: GameRun.LayOver("PetFeed"));

            Assert.Equal(new byte[] { 5 }.Concat(System.Text.Encoding.ASCII.GetBytes("pet-1")).Concat(new byte[] { 5 }).Concat(System.Text.Encoding.ASCII.GetBytes("14012")),
                Assert.Single(run.Requests(2607)).Binary);
            Assert.Contains(run.Said, s => s.StartsWith("Exp 90, Need 110 to upgrade"));
            GameServer.Request feed = Assert.Single(run.Requests(2602));
            Assert.Equal("14011", Field(feed, "ItemId"));
            Assert.Equal("0", Field(feed, "Type"));
            Assert.Contains("Feeding successful", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Life 110, click to increase"));
            Assert.Equal("pet-1", Field(Assert.Single(release.Requests(2605)), "UUID"));
            Assert.Contains("Release successfully, obtain a pet experience pill containing 300 EXP", release.Said);
        }

        /// <summary>Job 27: Synthesize lists the souls of SynthesisSoul_JY by level group with the
        /// fragments held; synthesizing one sends 3250 with its soul id and speaks the fragments and
        /// soul points of the reply.</summary>
        [Fact]
        public void LifeSoulSynthesizes()
        {
            GameRun run = GameRun.Run(FromEnhance(3, "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 2", "UpArrow", "wait 1", "UpArrow", "wait 1",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2", "LeftArrow"), job: "Soul");

            Assert.Contains("1-level Exotic Beast Soul List. Eligible Souls: 1. Total Soul Types: 20.", run.Said);
            Assert.Contains("Bluebird Soul, Synthesis Material Owned: 12, Synthesis Material Required: 5", run.Said);
            Assert.Equal("27001", Field(Assert.Single(run.Requests(3250)), "SoulId"));
            Assert.Contains("Synthesis successful", run.Said);
            Assert.Contains(run.Said, s => s.Contains("Synthesis requires Soul Fragment 5, currently own 7, Synthesis requires Soul Points 50, currently own 250"));
        }

        /// <summary>Job 25: the Inlay tab shows its own panel (Bg/Function children in tab order):
        /// inlaying sends 3029 with the stone and speaks the reply's level; Convert Soul Stone offers
        /// the other stone of the equipment, sends 3028 and speaks the converted stone.</summary>
        [Fact]
        public void PartnerEquipmentInlaysAndConverts()
        {
            GameRun run = GameRun.Run(FromSupport(2, "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 2", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow",
                "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1", "UpArrow", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2", "DownArrow", "LeftArrow", "LeftArrow", "LeftArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 2", "LeftArrow"), job: "Partner");

            // Partner 25, weapon (1), stone 21101.
            Assert.Equal(new byte[] { 25, 1, 0x6D, 0x52, 0, 0 }, Assert.Single(run.Requests(3029)).Binary);
            Assert.Contains("Inlay successful. Current Inlay Level 1. Attack Soul Stone Level 1.", run.Said);
            Assert.Contains("Converting Soul Stone reduces inlay level by 1. Are you sure you want to convert Lv.1 Attack Soul Stone on Green Blade to Defense Soul Stone?", run.Said);
            // Partner 25, weapon, from 21101 to 21102.
            Assert.Equal(new byte[] { 25, 1, 0x6D, 0x52, 0, 0, 0x6E, 0x52, 0, 0 }, Assert.Single(run.Requests(3028)).Binary);
            Assert.Contains("Soul Stone conversion successful", run.Said);
            Assert.Contains(run.Said, s => s.StartsWith("Inlay Level 1 Inlaid Soul Stones: Lv.1 Defense Soul Stone"));
        }

        /// <summary>Job 23: a page of the pet list that appends (Replies/PetAppend over Pet's, pushed
        /// after Rest's 2606) lists Ahu again and a new pet, Xiaobai; Pet opened again, Xiaobai's
        /// details show with the equipment of that page.</summary>
        [Fact]
        public void PetAppendedWithAKnownPetKeepsItsEquipment()
        {
            GameRun run = GameRun.Run(FromSupport(0,
                "UpArrow", "UpArrow", "wait 1", "RightArrow", "LeftArrow", "UpArrow", "wait 1", "DownArrow", "DownArrow", "wait 1", "UpArrow", "wait 2",
                "UpArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "wait 1"), job: "Pet", editReplies: GameRun.LayOver("PetAppend"));

            Assert.Contains("Pet List, Total of 2 items", run.Said);
            Assert.Contains("Xiaobai, Lv 3, HP 120/120, MP 50/50, Exp 40 Next 200, Spirit 25, Speed 18, Atk 30, Def 12, Life 100", run.Said);
            Assert.Contains("Pet Equipment, 3 items. Slide up for Pet Equipment details", run.Said);
        }

        /// <summary>Job 24: a mount without a ReleaseMountsPet_JY row (Replies/HorseRelease over
        /// Horse's, a Green Ox) is released for no Spirit Stones: Release says so, and after both
        /// confirmations and the bank password sends 2904 with its uuid and empties the list.</summary>
        [Fact]
        public void MountWithoutARefundReleases()
        {
            GameRun run = GameRun.Run(FromSupport(3, new[] { "RightArrow", "UpArrow", "UpArrow", "wait 1" }.Concat(Enumerable.Repeat("RightArrow", 6))
                .Concat(new[] { "UpArrow", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2" }).ToArray()), job: "Horse", editReplies: GameRun.LayOver("HorseRelease"));

            Assert.Contains("Releasing this mount grants no Spirit Stones. Continue?", run.Said);
            Assert.Contains("Are you sure you want to release Green Ox (1 Star Lv.2) and get no Spirit Stones? It cannot be recovered.", run.Said);
            Assert.Equal("horse-1", Field(Assert.Single(run.Requests(2904)), "HorseUUID"));
            Assert.Contains("Release successfully", run.Said);
            Assert.Contains("Mount List, Empty", run.Said);
        }

        /// <summary>Job 27: Elemental Conversion, Metal to Water, confirmed (bank password) sends 3255
        /// with the offset 1; the server refuses it (Replies/SoulTransfer over Soul's), its message is
        /// spoken and the refused reply is handled without an error.</summary>
        [Fact]
        public void LifeSoulConversionRefused()
        {
            GameRun run = GameRun.Run(FromEnhance(3, new[] { "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 1",
                "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1", "RightArrow", "Return", "wait 1",
                "RightArrow", "Return", "text secret", "Return", "RightArrow", "Return", "wait 2" }), job: "Soul", editReplies: GameRun.LayOver("SoulTransfer"));

            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(3255)).Binary);
            Assert.Contains("Conversion failed", run.Said);
            Assert.DoesNotContain("OnSoulTransfer", run.Player.Errors);
        }
    }
}
