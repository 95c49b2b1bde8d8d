using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Program.Tests
{
    /// <summary>Jobs 53-60: the home shops, auction, trading house, item exchange and the home.</summary>
    public class ShopHomeTests
    {
        /// <summary>The bank password prompt that UseItemPasswordSure opens, answered (1032 then
        /// runs the action).</summary>
        private static readonly string[] BankPassword =
        {
            "wait 0.5", "RightArrow", "Return", "text " + GameRun.Password, "Return", "RightArrow", "Return", "wait 1",
        };

        /// <summary>From the world map to the home: Teleport (10th main menu entry), My Home (2512),
        /// then C (the NPC list) and UpArrow on the housekeeper (second entry): the player walks to
        /// it and its dialog opens.</summary>
        private static readonly string[] Housekeeper =
        {
            "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
            "UpArrow", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 3",
            "C", "wait 0.5", "RightArrow", "UpArrow", "wait 5",
        };

        private static string[] Script(params string[][] parts)
        {
            return GameRun.EnterWorld.Concat(parts.SelectMany(p => p)).ToArray();
        }

        /// <summary>Adds the replies of another job (other) that the job itself does not have.</summary>
        private static Action<string> Also(string other, string job)
        {
            return dir =>
            {
                string replies = Path.Combine(AppContext.BaseDirectory, "Replies");
                foreach (string file in Directory.GetFiles(Path.Combine(replies, other)))
                {
                    if (!File.Exists(Path.Combine(replies, job, Path.GetFileName(file))))
                    {
                        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
                    }
                }
            };
        }

        private static byte[] Bytes(params object[] values)
        {
            return values.SelectMany(v => v is byte b ? new[] { b } : BitConverter.GetBytes((int)v)).ToArray();
        }

        /// <summary>Job 53: Alt+S opens the mall, which asks for its four shops (1201); the Spirit
        /// Stone goods of the reply are spoken with their Item_JY names, and buying one (quantity,
        /// confirmation, bank password) sends 1202 with good, quantity and shop, then refreshes that shop.</summary>
        [Fact]
        public void MallSpeaksGoodsAndBuys()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "Alt+S", "wait 2", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.3", "UpArrow", "wait 0.3",
                "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "Return", "wait 0.5", "RightArrow", "Return",
            }, BankPassword), job: "Shop");

            Assert.Equal(new byte[] { 3, 4, 7, 9, 4 }, run.Requests(1201).Select(r => r.Binary.Single()));
            Assert.Contains("Spirit Peach, Price 20 Spirit Stones, A peach that restores stamina", run.Said);
            Assert.Equal(Bytes(14002, 1, (byte)4, 0), Assert.Single(run.Requests(1202)).Binary);
            Assert.Contains("Purchase successful", run.Said);
        }

        /// <summary>Job 55: the mall's Auction House button opens the auction (3400), which speaks
        /// the lot of the reply; raising the bid by one step and bidding sends 3401 with the lot and
        /// the new multiple, and the reply is spoken.</summary>
        [Fact]
        public void AuctionSpeaksLotsAndBids()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "Alt+S", "wait 2", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "UpArrow", "wait 0.3", "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 0.3", "RightArrow", "UpArrow", "DownArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow",
            }, BankPassword), job: "Auction", editReplies: Also("Shop", "Auction"));

            Assert.Single(run.Requests(3400));
            Assert.Contains("Jade Flute, current price 40 Immortal Stones, start time: 05-01 16:00", run.Said);
            Assert.Contains("Final bid: 42 Immortal Stones", run.Said);
            byte[] bid = Assert.Single(run.Requests(3401)).Binary;
            Assert.Equal("lot-1", Encoding.UTF8.GetString(bid, 1, bid[0]));
            Assert.Equal(1, BitConverter.ToUInt16(bid, 1 + bid[0]));
            Assert.Contains("Bid successful", run.Said);
        }

        /// <summary>Job 56: the server opens the trading house (push 2533 after entering the map),
        /// which asks for its state (2800), my stalls (2801) and the three goods types (2806); the
        /// stall of the reply is spoken, and buying from it sends 2804 with stall and quantity.</summary>
        [Fact]
        public void TradingHouseSpeaksStallsAndBuys()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "wait 1", "UpArrow", "wait 0.3", "UpArrow", "wait 0.3", "UpArrow", "wait 0.3", "UpArrow", "wait 0.5",
                "RightArrow", "RightArrow", "RightArrow", "Return", "wait 0.5", "RightArrow", "Return",
            }, BankPassword), job: "TradingHouse");

            Assert.Equal("0", Assert.Single(run.Requests(2800)).Fields.Single(f => f.Key == "IsRefresh").Value);
            Assert.Single(run.Requests(2801));
            Assert.Equal(new byte[] { 0, 1, 2, 0 }, run.Requests(2806).Select(r => r.Binary.Single()));
            Assert.Contains("Spirit Peach, Price 15, Quantity 4", run.Said);
            GameServer.Request buy = Assert.Single(run.Requests(2804));
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("SellUUId", "s-1"), buy.Fields);
            Assert.Contains(new System.Collections.Generic.KeyValuePair<string, string>("BuyNum", "1"), buy.Fields);
            Assert.Contains("Purchase successful", run.Said);
        }

        /// <summary>Job 57: the bag's Exchange Immortal Coin button (B) opens the item exchange
        /// (1206), which speaks the offer of the reply from Exchange_JY; confirming it sends 1207
        /// with the offer's id and the reply's success is spoken.</summary>
        [Fact]
        public void ItemExchangeSpeaksOffersAndExchanges()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "B", "wait 1", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 0.3", "UpArrow", "wait 0.5", "RightArrow", "Return",
            }, BankPassword), job: "ItemExchange");

            Assert.Single(run.Requests(1206));
            Assert.Contains("10 Immortal Stones for 20000 Immortal Coins", run.Said);
            Assert.Equal("14001", Assert.Single(run.Requests(1207)).Fields.Single(f => f.Key == "ExchangeID").Value);
            Assert.Contains("Exchange successful", run.Said);
        }

        /// <summary>Job 54: the server opens the pet equipment shop and then the mineral shop (push
        /// 2533 after entering the map), which ask for shops 8 and 5 (1201); the mineral shop speaks
        /// its goods and buying one sends 1202 for shop 5; closing it (DownArrow) uncovers the pet
        /// equipment shop, which speaks its goods. At home the housekeeper's planting shop asks for
        /// shops 1 and 2 and speaks its seed.</summary>
        [Fact]
        public void ServerOpenedShopsSpeakGoodsAndBuy()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "wait 1", "RightArrow", "UpArrow", "wait 0.3", "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "Return",
                "wait 0.5", "RightArrow", "Return",
            }, BankPassword, new[]
            {
                "DownArrow", "wait 0.3", "DownArrow", "wait 0.5", "RightArrow", "UpArrow", "DownArrow", "wait 0.3", "DownArrow", "wait 0.5",
            }, Housekeeper, new[] { "RightArrow", "RightArrow", "UpArrow", "wait 1", "UpArrow", "wait 0.5" }),
                job: "OtherShops", editReplies: Also("Home", "OtherShops"));

            Assert.Equal(new byte[] { 8, 5, 5, 1, 2 }, run.Requests(1201).Select(r => r.Binary.Single()));
            Assert.Contains("Spirit Peach, Price 25 Immortal Coins, A peach that restores stamina", run.Said);
            Assert.Equal(Bytes(14002, 1, (byte)5, 0), Assert.Single(run.Requests(1202)).Binary);
            Assert.Contains("Purchase successful", run.Said);
            Assert.Contains("Jade Flute, requires 10 experience, quantity available today 3, A melodious jade flute", run.Said);
            Assert.Contains("Peach Seed, Price 5 Home Coin, Requires Home Level 1, Grows into spirit peaches", run.Said);
        }

        /// <summary>Job 58: Teleport's My Home visits the own home (2512), whose reply places the
        /// wish tree and opens the home scene (1208 asks for its lands); the housekeeper's dialog
        /// offers its options, and renaming the home sends 1217 with the new name.</summary>
        [Fact]
        public void HomeVisitAndRenameThroughHousekeeper()
        {
            GameRun run = GameRun.Run(Script(Housekeeper, new[]
            {
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "Return", "text Jade", "Return",
                "RightArrow", "Return", "wait 0.5", "RightArrow", "Return",
            }, BankPassword), job: "Home");

            Assert.Equal(Bytes(1001, 500000, 500000, (byte)0), Assert.Single(run.Requests(2512)).Binary);
            Assert.Single(run.Requests(1208));
            Assert.Contains("Wish Tree, 10 meters, 45, 145", run.Said);
            Assert.Contains("Manage fields", run.Said);
            Assert.Equal("Jade", Assert.Single(run.Requests(1217)).Fields.Single(f => f.Key == "HomeName").Value);
            Assert.Contains("Successfully modified home name", run.Said);
        }

        /// <summary>Job 59: the housekeeper's Manage fields opens the field manager (1208); Bless
        /// All sends 1220 and Plant All opens the seed picker with the bag's seed (1234, 1203),
        /// whose choice plants every idle field (1240); the field list then opens the field's
        /// detail, which speaks the crop and its time to ripen from the reply.</summary>
        [Fact]
        public void FarmingBlessesAndPlantsAllFields()
        {
            GameRun run = GameRun.Run(Script(Housekeeper, new[]
            {
                "RightArrow", "UpArrow", "wait 1.5", "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1",
                "UpArrow", "wait 1", "UpArrow", "wait 0.3", "UpArrow", "wait 1",
            }), job: "Farming", editReplies: Also("Home", "Farming"));

            Assert.Equal(2, run.Requests(1208).Count);
            Assert.Single(run.Requests(1220));
            Assert.Contains("Wishing success and gaining 5 Home EXP", run.Said);
            Assert.Contains("Peach Seed, Quantity 3, Grows into spirit peaches, Unit Price 5 Coins, click to plant", run.Said);
            byte[] plant = Assert.Single(run.Requests(1240)).Binary;
            Assert.Equal("14010", Encoding.UTF8.GetString(plant, 1, plant[0]));
            Assert.Contains(run.Said, s => s.StartsWith("Field 1 Growing up, planted Peach Seed, time left to mature 00:59:"));
        }

        /// <summary>Job 60: at home the wish tree (2547) speaks its progress and offers to wish
        /// (2548, for the own home 0) and its records (2526), which speak the wishers of the reply;
        /// the zither (after the bank password) opens its score from the reply (2546), a key (V)
        /// adds a note and Save sends 2545 with the zither and the new score.</summary>
        [Fact]
        public void WishTreeAndZither()
        {
            string[] toSave = Enumerable.Repeat("RightArrow", 29).ToArray();
            GameRun run = GameRun.Run(Script(Housekeeper.Take(18).ToArray(), new[]
            {
                "C", "wait 0.5", "UpArrow", "wait 5", "RightArrow", "UpArrow", "wait 0.5", "UpArrow", "wait 1", "RightArrow", "RightArrow",
                "UpArrow", "wait 1", "RightArrow", "UpArrow", "DownArrow", "DownArrow", "wait 0.5", "C", "wait 0.5", "RightArrow", "UpArrow", "wait 5",
            }, BankPassword, new[] { "RightArrow", "V", "wait 0.3" }, toSave, new[] { "UpArrow", "wait 1" }), job: "GuZheng", editReplies: Also("Home", "GuZheng"));

            Assert.Contains("Wishing Progress 3. If the progress of the wish reaches 10, the owner can receive the wish fruit", run.Said);
            Assert.Equal(Bytes(0), Assert.Single(run.Requests(2548)).Binary);
            Assert.Single(run.Requests(2526));
            Assert.Contains("Mingyue made a wish here, click to follow up", run.Said);
            Assert.Equal(new byte[] { 1 }, Assert.Single(run.Requests(2546)).Binary);
            Assert.Contains("1ZXC", run.Said);
            Assert.Equal(new byte[] { 1, 5 }.Concat(Encoding.ASCII.GetBytes("1ZXCV")), Assert.Single(run.Requests(2545)).Binary);
            Assert.Contains("Setup successful", run.Said);
        }

        /// <summary>Job 10: buying an Immortal Stone good in the mall offers Gift Friend, which opens
        /// the friend picker (SelectFriend) speaking the friends of 1601; choosing one, confirming
        /// twice and giving the bank password sends 1202 with that friend's user id.</summary>
        [Fact]
        public void MallGiftPicksFriend()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "Alt+S", "wait 2", "RightArrow", "UpArrow", "wait 0.3", "UpArrow", "wait 0.3",
                "UpArrow", "wait 0.5", "RightArrow", "RightArrow", "RightArrow", "Return", "wait 0.5",
                "RightArrow", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow", "wait 1", "RightArrow", "UpArrow",
                "wait 0.5", "RightArrow", "UpArrow",
            }, BankPassword), job: "MallGift", editReplies: Also("Shop", "MallGift"));

            Assert.Contains("Meiling, Yuxu Mountain, Level 1, Gender Male, Online, Click to select", run.Said);
            Assert.Equal(Bytes(14001, 1, (byte)3, 20002), Assert.Single(run.Requests(1202)).Binary);
        }

        /// <summary>Job 56: in Manage your stalls, I want to sell picks the bag's item, and its
        /// confirmation (bank password) sends 2802 with item, quantity and price, then reloads my
        /// stalls (2801); the stall of the reply (its rows are built while the panel is hidden)
        /// speaks, and retrieving it sends 2803 with its id.</summary>
        [Fact]
        public void TradingHouseSellsAndTakesBack()
        {
            GameRun run = GameRun.Run(Script(new[]
            {
                "wait 1", "RightArrow", "UpArrow", "wait 0.5", "UpArrow", "wait 0.5", "UpArrow", "wait 0.5", "UpArrow", "wait 0.5",
                "RightArrow", "RightArrow", "RightArrow", "RightArrow", "RightArrow", "UpArrow", "wait 0.5", "RightArrow", "Return",
            }, BankPassword, new[] { "RightArrow", "UpArrow", "wait 0.3", "UpArrow", "wait 0.5", "RightArrow", "Return", "wait 1" }),
                job: "TradingHouseStalls", editReplies: Also("TradingHouse", "TradingHouseStalls"));

            GameServer.Request sell = Assert.Single(run.Requests(2802));
            Assert.Equal(new[] { "j-1", "56001", "1", "500" }, new[] { "ItemUuid", "ItemId", "Num", "Price" }.Select(k => sell.Fields.Single(f => f.Key == k).Value));
            Assert.Contains("Listed successfully", run.Said);
            Assert.Equal(2, run.Requests(2801).Count);
            Assert.Contains(run.Said, s => s.StartsWith("Spirit Peach, Price 150, Quantity 2, "));
            Assert.Equal("s-9", Assert.Single(run.Requests(2803)).Fields.Single(f => f.Key == "SellUUID").Value);
            Assert.Contains("Retrieve success", run.Said);
        }
    }
}
