/*
 * Turns server replies for the home garden into local state and on-screen updates: shop lists,
 * purchases and sales, the home bag, land plots, buildings, the home name, the guzheng and the
 * wishing tree. Each static handler takes one ActionResult, returns at once when it is null, and
 * reads named fields from it. It writes them into the shared GlobalHome held by
 * Global.GetInstance.Fairyland, then refreshes whichever UI layer GameEnvironment can find, so a
 * closed layer is simply skipped. Land handlers add changed plot ids to NeedUpdateLandIDList for
 * later redrawing, then ask JiaYuanManagerLayer to refresh. OnReqHomeItemIdList clears the bag and
 * sends follow-up requests that OnReqHomeBagInfoList answers.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no fields of its own; every piece of state these handlers touch lives in GlobalHome or in
/// the scene layers, so handlers can run in any order the replies arrive.
/// </summary>
public class HomeLogicDec
{
    /// <summary>
    /// Routes a shop item list to the layer that shows that shop type: plant and food stores share
    /// one layer, the pet, fishing-rod, clothes and furniture shops share another, and the rest
    /// each have their own layer.
    /// </summary>
    public static void OnReqHomeShopInfoList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // ShopType comes back as a byte and is widened to int here, so every comparison below
        // casts the enum members to byte to match.
        int ShopType = (byte)actionResult["ShopType"];

        if (ShopType == (byte)ConStr.HomeShopType.PlantStore || ShopType == (byte)ConStr.HomeShopType.FoodStore)
        {
            JiaYuanShopLayer jiaYuanShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanShopLayer>("ShopJy");
            // In the first two branches the list is built only when the layer is open, so a reply
            // for a closed shop does no parsing at all.
            if (jiaYuanShopLayer != null)
            {
                List<HomeShopInfoItem> itemList = new List<HomeShopInfoItem>();
                ActionResult[] homeShopItemList = (ActionResult[])actionResult["ShopItemList"];
                for (int i = 0; i < homeShopItemList.Length; i++)
                {
                    HomeShopInfoItem item = new HomeShopInfoItem();
                    item.GoodID = (int)homeShopItemList[i]["GoodID"];
                    item.ItemID = (int)homeShopItemList[i]["ItemID"];
                    // For plant and food stores LimitValue lands in BuyLv, while every other
                    // branch stores the same field in CanBuyNum; the receiving layer decides how
                    // to read it.
                    item.BuyLv = (byte)homeShopItemList[i]["LimitValue"];
                    item.BuyCurrency = (byte)homeShopItemList[i]["BuyCurrency"];
                    item.MoneyNumber = (int)homeShopItemList[i]["MoneyNumber"];
                    itemList.Add(item);
                }
                // The shop type is passed along because one layer serves both plant and food
                // stores and must know which tab the list belongs to.
                jiaYuanShopLayer.UpdateShopList(ShopType, itemList);
            }
        }
        else if (ShopType == (byte)ConStr.HomeShopType.JYPet || ShopType == (byte)ConStr.HomeShopType.JYFishingRod || ShopType == (byte)ConStr.HomeShopType.JYClothes || ShopType ==  (byte)ConStr.HomeShopType.FurnitureShop)
        {
            // One layer is shared by four shop types, so UpdateShopList again receives ShopType to
            // tell them apart.
            JYShopLayer1 jyShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer1>("ShopJy1");
            if (jyShopLayer != null)
            {
                List<HomeShopInfoItem> itemList = new List<HomeShopInfoItem>();
                ActionResult[] homeShopItemList = (ActionResult[])actionResult["ShopItemList"];
                for (int i = 0; i < homeShopItemList.Length; i++)
                {
                    HomeShopInfoItem item = new HomeShopInfoItem();
                    item.GoodID = (int)homeShopItemList[i]["GoodID"];
                    item.ItemID = (int)homeShopItemList[i]["ItemID"];
                    item.CanBuyNum = (byte)homeShopItemList[i]["LimitValue"];
                    item.BuyCurrency = (byte)homeShopItemList[i]["BuyCurrency"];
                    item.MoneyNumber = (int)homeShopItemList[i]["MoneyNumber"];
                    itemList.Add(item);
                }
                jyShopLayer.UpdateShopList(ShopType, itemList);
            }
        }
        else if (ShopType == (byte)ConStr.HomeShopType.JYMineral)
        {
            // From here on the list is parsed before the layer is looked up, so the parsing work
            // happens even when the layer is not open.
            List<HomeShopInfoItem> itemList = new List<HomeShopInfoItem>();
            ActionResult[] homeShopItemList = (ActionResult[])actionResult["ShopItemList"];
            for (int i = 0; i < homeShopItemList.Length; i++)
            {
                HomeShopInfoItem item = new HomeShopInfoItem();
                item.GoodID = (int)homeShopItemList[i]["GoodID"];
                item.ItemID = (int)homeShopItemList[i]["ItemID"];
                item.CanBuyNum = (byte)homeShopItemList[i]["LimitValue"];
                item.BuyCurrency = (byte)homeShopItemList[i]["BuyCurrency"];
                item.MoneyNumber = (int)homeShopItemList[i]["MoneyNumber"];
                itemList.Add(item);
            }
            // This layer shows a single shop, so its UpdateShopList takes only the list.
            JYShopLayer2 jyShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer2>("ShopJy2");
            if (jyShopLayer != null)
            {
                jyShopLayer.UpdateShopList(itemList);
            }
        }
        else if (ShopType == (byte)ConStr.HomeShopType.MerchantShop)
        {
            List<HomeShopInfoItem> itemList = new List<HomeShopInfoItem>();
            ActionResult[] homeShopItemList = (ActionResult[])actionResult["ShopItemList"];
            for (int i = 0; i < homeShopItemList.Length; i++)
            {
                HomeShopInfoItem item = new HomeShopInfoItem();
                item.GoodID = (int)homeShopItemList[i]["GoodID"];
                item.ItemID = (int)homeShopItemList[i]["ItemID"];
                item.CanBuyNum = (byte)homeShopItemList[i]["LimitValue"];
                item.BuyCurrency = (byte)homeShopItemList[i]["BuyCurrency"];
                item.MoneyNumber = (int)homeShopItemList[i]["MoneyNumber"];
                itemList.Add(item);
            }
            // The merchant shop list goes to the Ghost layer instead of a shop layer.
            GhostdomLayer ghostdomLayer = GameEnvironment.GetInstance.GetSceneLayerController<GhostdomLayer>("Ghost");
            if (ghostdomLayer != null)
            {
                ghostdomLayer.UpdateShopList(itemList);
            }
        }
        else if (ShopType == (byte)ConStr.HomeShopType.PetEquipStore)
        {
            List<HomeShopInfoItem> itemList = new List<HomeShopInfoItem>();
            ActionResult[] homeShopItemList = (ActionResult[])actionResult["ShopItemList"];
            for (int i = 0; i < homeShopItemList.Length; i++)
            {
                HomeShopInfoItem item = new HomeShopInfoItem();
                item.GoodID = (int)homeShopItemList[i]["GoodID"];
                item.ItemID = (int)homeShopItemList[i]["ItemID"];
                item.CanBuyNum = (byte)homeShopItemList[i]["LimitValue"];
                item.BuyCurrency = (byte)homeShopItemList[i]["BuyCurrency"];
                item.MoneyNumber = (int)homeShopItemList[i]["MoneyNumber"];
                itemList.Add(item);
            }
            JYShopLayer5 jyShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer5>("ShopJy5");
            if (jyShopLayer != null)
            {
                jyShopLayer.UpdateShopList(itemList);
            }
        }
        else if (ShopType == (byte)ConStr.HomeShopType.AdventureMedalShop)
        {
            List<HomeShopInfoItem> itemList = new List<HomeShopInfoItem>();
            ActionResult[] homeShopItemList = (ActionResult[])actionResult["ShopItemList"];
            for (int i = 0; i < homeShopItemList.Length; i++)
            {
                HomeShopInfoItem item = new HomeShopInfoItem();
                item.GoodID = (int)homeShopItemList[i]["GoodID"];
                item.ItemID = (int)homeShopItemList[i]["ItemID"];
                item.CanBuyNum = (byte)homeShopItemList[i]["LimitValue"];
                item.BuyCurrency = (byte)homeShopItemList[i]["BuyCurrency"];
                item.MoneyNumber = (int)homeShopItemList[i]["MoneyNumber"];
                itemList.Add(item);
            }
            JYShopLayer6 jyShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer6>("ShopJy6");
            if (jyShopLayer != null)
            {
                // Only this shop also passes the reply's Money value alongside the list.
                jyShopLayer.UpdateShopList(itemList, (int)actionResult["Money"]);
            }
        }
        else
        {
            // Unknown shop types stop in the editor through the assert and are logged as errors in
            // builds; nothing is refreshed for them.
            Debug.Assert(false, "ShopType=" + ShopType);
            Debug.LogError("ShopType = " + ShopType);
        }
    }

    //购买商品
    public static void OnBuyHomeShopItem(ActionResult actionResult)
    {
        // Handles a completed purchase: it updates the currencies, applies the bag changes, shows
        // a message and plays a sound, then tells the matching shop layer.
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        // Balances are overwritten with the server's totals instead of having the price subtracted
        // locally, so a missed earlier update is corrected here.
        home.Lingshi = (int)actionResult["LingStone"];
        home.Xianshi = (int)actionResult["XianStone"];
        home.HomeCoin = (int)actionResult["HomeCoin"];
        byte ShopType = (byte)actionResult["ShopType"];
        // The AdventureMedal field is stored in CurExp for the pet equipment store and in
        // AdventureMedal for every other shop type.
        if (ShopType == (byte)ConStr.HomeShopType.PetEquipStore)
        {
            home.CurExp = (int)actionResult["AdventureMedal"];
        }
        else
        {
            home.AdventureMedal = (int)actionResult["AdventureMedal"];
        }
        // Each child names a new or changed bag slot; SetBagItemNum is told which field names hold
        // the UUID, item id and the two counts.
        ActionResult[] children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < children_1.Length; i++)
        {
            home.SetBagItemNum(children_1[i], "NewItemUUID", "NewItemId", "FreePropNum", "LimitPropNum");
        }
        // The pet equipment and adventure medal shops show message 740, every other shop shows
        // 739.
        if (ShopType == (byte)ConStr.HomeShopType.PetEquipStore || ShopType == (byte)ConStr.HomeShopType.AdventureMedalShop)
        {
            GameBase.Msg(740);
        }
        else
        {
            GameBase.Msg(739);
        }
        AudioManager.PlayAudio("Voice/Wine/goumaichenggong");

        // This switch covers the same shop groups as OnReqHomeShopInfoList, so a new shop type has
        // to be added to both methods.
        switch (ShopType)
        {
            case (byte)ConStr.HomeShopType.PlantStore:
            case (byte)ConStr.HomeShopType.FoodStore:
                JiaYuanShopLayer jiaYuanShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanShopLayer>("ShopJy");
                if (jiaYuanShopLayer != null)
                {
                    jiaYuanShopLayer.OnBuyItemSuccess();
                }
                break;
            case (byte)ConStr.HomeShopType.JYPet:
            case (byte)ConStr.HomeShopType.JYFishingRod:
            case (byte)ConStr.HomeShopType.FurnitureShop:
            case (byte)ConStr.HomeShopType.JYClothes:
                JYShopLayer1 jyShopLayer = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer1>("ShopJy1");
                if (jyShopLayer != null)
                {
                    jyShopLayer.OnBuyItemSuccess();
                }
                break;
            case (byte)ConStr.HomeShopType.JYMineral:
                JYShopLayer2 jyShopLayer2 = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer2>("ShopJy2");
                if (jyShopLayer2 != null)
                {
                    jyShopLayer2.OnBuyItemSuccess();
                }
                break;
            case (byte)ConStr.HomeShopType.MerchantShop:
                GhostdomLayer ghostdomLayer = GameEnvironment.GetInstance.GetSceneLayerController<GhostdomLayer>("Ghost");
                if (ghostdomLayer != null)
                {
                    // The merchant shop refreshes its medal display and does not call
                    // OnBuyItemSuccess.
                    ghostdomLayer.UpdateMedal();
                }
                break;
            case (byte)ConStr.HomeShopType.PetEquipStore:
                JYShopLayer5 jyShopLayer5 = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer5>("ShopJy5");
                if (jyShopLayer5 != null)
                {
                    jyShopLayer5.OnBuyItemSuccess();
                }
                break;
            case (byte)ConStr.HomeShopType.AdventureMedalShop:
                JYShopLayer6 jyShopLayer6 = GameEnvironment.GetInstance.GetSceneLayerController<JYShopLayer6>("ShopJy6");
                if (jyShopLayer6 != null)
                {
                    // Only the adventure medal shop gets the new medal total passed in directly.
                    jyShopLayer6.OnBuyItemSuccess((int)actionResult["AdventureMedal"]);
                }
                break;
            default:
                Debug.Assert(false, "shopType=" + ShopType);
                Debug.LogError("shopType=" + ShopType);
                break;
        }
    }

    //请求 家园背包信息列表
    public static void OnReqHomeItemIdList(ActionResult actionResult)
    {
        // Rebuilds the home bag from scratch: it records the bag capacity, collects every item
        // UUID, clears the local seed, fertilizer, fruit and bag collections, and requests details
        // in batches.
        if (actionResult == null)
        {
            return;
        }
        // Runs before any of the reply is read.
        UserloginDec.CallBackMessageAction();
        GlobalHome home = Global.GetInstance.Fairyland;
        home.BagCapacity = (short)actionResult["BagItemNum"];

        //用来保存请求的id集合
        List<string> reqUUids = new List<string>();

        ActionResult[] children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < children_1.Length; i++)
        {
            // Each UUID gets a trailing semicolon, so a batch is simply the UUIDs concatenated,
            // for example "a;b;c;".
            reqUUids.Add((string)children_1[i]["PropUUID"] + ";");
        }
        // The clears come after the ids are read and before any detail request goes out, so the
        // collections are empty when the OnReqHomeBagInfoList replies start to fill them.
        home.SeedClear();
        home.FertilizerClear();
        home.FruitClear();
        home.BagClear();

        StringBuilder sb_PropUUID = new StringBuilder();
        for (int i = 0; i < reqUUids.Count; i++)
        {
            sb_PropUUID.Append(reqUUids[i]);
            // A batch is sent after every thirtieth UUID and after the last one. With 65 UUIDs,
            // sends happen at i = 29, 59 and 64, carrying 30, 30 and 5 ids. With no UUIDs nothing
            // is sent and the bag simply stays empty.
            if (((i != 0) && ((i + 1) % 30 == 0)) || i == (reqUUids.Count - 1))
            {
                HomeLogicEnc.ReqHomeBagInfoList(sb_PropUUID.ToString());
                // A fresh builder starts the next batch so that ids are never sent twice.
                sb_PropUUID = new StringBuilder();
            }
        }
    }

    //请求家园物品背包信息
    public static void OnReqHomeBagInfoList(ActionResult actionResult)
    {
        // Answers one batch request from OnReqHomeItemIdList by writing each returned item into
        // the bag, so several replies may arrive for a single bag refresh.
        if (actionResult == null)
        {
            return;
        }
        ActionResult[] children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < children_1.Length; i++)
        {
            Global.GetInstance.Fairyland.SetBagItemNum(children_1[i], "ItemUUID", "ItemID", "FreePropNum", "LimitPropNum");
        }
        // The battle layer's tool list is refreshed as well, because it shows bag items too.
        Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
        if (battle != null)
        {
            battle.UpdateToolList();
        }
    }

    //出售
    public static void OnSellHomeBagItem(ActionResult actionResult)
    {
        // Handles a single sale: it stores the new home coin total, updates the sold slot's
        // counts, and refreshes the store list for the bag type the item came from.
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        int bagType = (int)actionResult["BagType"];
        home.HomeCoin = (int)actionResult["HomeCoin"];
        // Only the UUID key and the two count keys are given here; the item id key is left empty,
        // as it also is in OnLandFeed and OnAllLandFeed.
        home.SetBagItemNum(actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");
        GameBase.Msg("出售成功", "Sold successfully", true);

        JiaYuanStoreLayer jiaYuanStoreLayer = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanStoreLayer>("StoreJy");
        if (jiaYuanStoreLayer != null)
        {
            jiaYuanStoreLayer.UpdateStoreList(bagType);
        }
    }

    //一键出售
    public static void OnSellAllHomeBagItem(ActionResult actionResult)
    {
        // Handles a sell-all reply. Only the coin total is written here; clearing the sold items
        // is left to the store layer's OnSellAllItemSuccess for the given bag type.
        if (actionResult == null)
        {
            return;
        }
        Global.GetInstance.Fairyland.HomeCoin = (int)actionResult["HomeCoin"];
        GameBase.Msg("全部出售成功", "All sold successfully", true);

        JiaYuanStoreLayer jiaYuanStoreLayer = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanStoreLayer>("StoreJy");
        if (jiaYuanStoreLayer != null)
        {
            jiaYuanStoreLayer.OnSellAllItemSuccess((int)actionResult["BagType"]);
        }
    }

    /// <summary>
    /// Builds the exchange offer list and hands it to the Exchange layer; when that layer is closed
    /// the reply is ignored without being parsed.
    /// </summary>
    public static void OnReqExchangeInfoList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        ExchangeLayer exchangeLayer = GameEnvironment.GetInstance.GetSceneLayerController<ExchangeLayer>("Exchange");
        if (exchangeLayer != null)
        {
            List<ExchangeInfoItem> itemList = new List<ExchangeInfoItem>();
            ActionResult[] exchangeInfoItemList = (ActionResult[])actionResult["ExchangeInfoItemList"];
            for (int i = 0; i < exchangeInfoItemList.Length; i++)
            {
                ExchangeInfoItem item = new ExchangeInfoItem();
                item.ExchangeID = (int)exchangeInfoItemList[i]["ExchangeID"];
                item.ExchangeType = (int)exchangeInfoItemList[i]["ExchangeType"];
                item.ExchangeNumber = (int)exchangeInfoItemList[i]["ExchangeNumber"];
                // ConsumeNumer is spelled this way both in the reply field and in the item
                // property, so the two must stay in step.
                item.ConsumeNumer = (int)exchangeInfoItemList[i]["ConsumeNumer"];
                itemList.Add(item);
            }
            exchangeLayer.UpdateExchangeList(itemList);
        }
    }

    /// <summary>
    /// After an exchange only the home coin and XianStone totals are refreshed; the offer list
    /// itself is not rebuilt.
    /// </summary>
    public static void OnExchange(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome homeGlobal = Global.GetInstance.Fairyland;
        homeGlobal.HomeCoin = (int)actionResult["HomeCoin"];
        homeGlobal.Xianshi = (int)actionResult["XianStone"];
        GameBase.Msg(740, true);

        ExchangeLayer exchangeLayer = GameEnvironment.GetInstance.GetSceneLayerController<ExchangeLayer>("Exchange");
        if (exchangeLayer != null)
        {
            exchangeLayer.UpdateCurrency();
        }
    }

    /// <summary>
    /// Replaces all local land data with the server's list, then redraws the 3D field and the
    /// manager panel when the home scene is loaded.
    /// </summary>
    public static void OnReqLandInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        int totalLandNum = (int)actionResult["TotalLandNum"];
        int nextNewLandOpenLV = (int)actionResult["NextNewLandOpenLV"];
        int nextNewLandOpenHomeCoin = (int)actionResult["NextNewLandOpenHomeCoin"];
        // The next two values are read again in OnOpenNewLand, and that handler passes them to
        // SetLandInfo as well.
        int nextNewLandOpenCostItemID = (int)actionResult["NextNewLandOpenHomeCoin"];

        GlobalHome home = Global.GetInstance.Fairyland;
        // LandClear runs before the loop so that lands removed on the server do not linger
        // locally.
        home.LandClear();
        ActionResult[] children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < children_1.Length; i++)
        {
            LandInfoItem landIfo = new LandInfoItem();
            landIfo.LandID = (int)children_1[i]["LandID"];
            landIfo.Status = (int)children_1[i]["Status"];
            landIfo.SeedID = (int)children_1[i]["SeedID"];
            landIfo.MatureLeftTime = (int)children_1[i]["MatureLeftTime"];
            home.AddLand(landIfo);
        }
        home.TotalLandNum = totalLandNum;
        home.NextNewLandOpenLV = nextNewLandOpenLV;
        home.NextNewLandOpenHomeCoin = nextNewLandOpenHomeCoin;
        home.HomeLevel = (int)actionResult["HomeLevel"];
        home.HomeExp = (int)actionResult["HomeExp"];

        GameObject objHome3D = GameObject.FindWithTag("3DRoot");
        if (objHome3D != null) {
            JiaYuanLayer jiaYuanLayer = objHome3D.GetComponent<JiaYuanLayer>();
            // Plots are addressed by list index here, while SetFieldPlant numbers fields from 1;
            // index 0 becomes field 1.
            int count = home.LandCount();
            jiaYuanLayer.SetFieldNum((ushort)count);
            for (int i = 0; i < count; i++) {
                int iStatus = 0;
                LandInfoItem itemInfo = home.FindLandByIndex(i);
                // Status 0 maps to model 0, the Plant status asks HomeItemData for the seed's
                // growing model, and every other status uses the seed's mature model.
                if (itemInfo.Status == 0) {
                    iStatus = 0;
                } else if (itemInfo.Status == ConStr.LandStatus.Plant) {
                    iStatus = HomeItemData.GetInstance.GetPlantingStatusModel(itemInfo.SeedID);
                } else {
                    iStatus = HomeItemData.GetInstance.GetMatureStatusModel(itemInfo.SeedID);
                }
                jiaYuanLayer.SetFieldPlant((ushort)(i + 1), (ushort)iStatus);
            }

            // The manager panel is refreshed only inside this block, so it is not updated when the
            // 3D root is missing.
            JiaYuanManagerLayer jiaYuanManagerLayer = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
            if (jiaYuanManagerLayer != null)
            {
                jiaYuanManagerLayer.UpdateLandInfo();
            }
        }
    }

    /// <summary>
    /// Adds the newly opened plot and the next-expansion costs, then grows the 3D field to the new
    /// plot count.
    /// </summary>
    public static void OnOpenNewLand(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["HomeCoin"];
        LandInfoItem landIfo = new LandInfoItem();
        landIfo.LandID = (int)actionResult["LandID"];
        landIfo.Status = (int)actionResult["Status"];
        landIfo.SeedID = (int)actionResult["SeedID"];
        landIfo.MatureLeftTime = (int)actionResult["MatureLeftTime"];
        // The new plot is appended with AddLand, not merged, so LandCount rises by exactly one per
        // reply.
        home.AddLand(landIfo);

        int totalLandNum = (int)actionResult["TotalLandNum"];
        int nextNewLandOpenLV = (int)actionResult["NextNewLandOpenLV"];
        int nextNewLandOpenHomeCoin = (int)actionResult["NextNewLandOpenHomeCoin"];
        int nextNewLandOpenCostItemID = (int)actionResult["NextNewLandOpenHomeCoin"];
        GameBase.Msg("扩建田园成功", "Successfully expanded the field", true);

        GlobalHome home1 = Global.GetInstance.Fairyland;
        home1.TotalLandNum = totalLandNum;
        home1.NextNewLandOpenLV = nextNewLandOpenLV;
        home1.NextNewLandOpenHomeCoin = nextNewLandOpenHomeCoin;

        GameObject objHome3D = GameObject.FindWithTag("3DRoot");
        JiaYuanLayer jiaYuanLayer = objHome3D.GetComponent<JiaYuanLayer>();
        if (jiaYuanLayer != null)
        {
            // SetFieldNum receives the total count, not just the new plot, and the manager then
            // shows the next opening level and coin cost.
            jiaYuanLayer.SetFieldNum((ushort)home.LandCount());
            JiaYuanManagerLayer jiaYuanManagerLayer = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
            if (jiaYuanManagerLayer != null)
            {
                jiaYuanManagerLayer.UpdateUserInfo();
                jiaYuanManagerLayer.SetLandInfo(totalLandNum, nextNewLandOpenLV, nextNewLandOpenHomeCoin);
            }
        }
    }

    /// <summary>
    /// Handles planting one plot: it uses up the seed in the bag, logs a chat line, updates the
    /// plot and home level, and queues the plot for a redraw.
    /// </summary>
    public static void OnLandPlant(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "SeedID", "FreePropNum", "LimitPropNum");

        int landID = (int)actionResult["LandID"];
        int status = (int)actionResult["Status"];
        int seedID = (int)actionResult["SeedID"];
        int matureLeftTime = (int)actionResult["MatureLeftTime"];

        ChatJyLayer chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatLayer != null) {
            ChatInfo info = new ChatInfo();
            // Plot ids are shown plus one, so land 0 reads as field 1. The two language strings
            // take the same values in a different argument order.
            info.msg = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("You planted {0} in field {1}", HomeItemData.GetInstance.GetItemName(seedID), landID + 1) : string.Format("你种植了{1}在{0}号田园", landID + 1, HomeItemData.GetInstance.GetItemName(seedID));
            info.dateTime = System.DateTime.Now;
            chatLayer.AddSystemChat(info);
        }

        //更新地里信息
        home.UpdateLand(landID, status, seedID, matureLeftTime);
        //更新个人信息
        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;

        AudioManager.PlayAudio("Voice/Wine/zhongzhichenggong");
        GameBase.Msg(string.Format("获得{0}家园经验", resHomeExp), string.Format("Gain {0} Home EXP", resHomeExp), true);

        // Queuing the id here, before UpdateLandInfo runs, lets the manager redraw this plot's
        // model.
        home.NeedUpdateLandIDList.Add(landID);
        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// A blessing reply changes only the home level figures and plays a sound; no plot is updated
    /// or queued.
    /// </summary>
    public static void OnLandWater(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;

        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;
        GameBase.Msg(string.Format("祝福成功，获得{0}家园经验", resHomeExp), string.Format("Wishing success and gaining {0} Home EXP", resHomeExp), true);
        AudioManager.PlayAudio("Sound/Game/zhufu");

        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// Handles applying water to one plot: the item is used up, the plot is updated, and the
    /// message shows how many minutes the maturing time was cut.
    /// </summary>
    public static void OnLandFeed(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");

        int landID = (int)actionResult["LandID"];
        int status = (int)actionResult["Status"];
        int seedID = (int)actionResult["SeedID"];
        int matureLeftTime = (int)actionResult["MatureLeftTime"];

        home.UpdateLand(landID, status, seedID, matureLeftTime);
        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;
        int reduceTime = (int)actionResult["ReduceTime"];
        GameBase.Msg(string.Format("施水成功，缩减成熟时间{0}分钟，获得{1}家园经验", reduceTime, resHomeExp), string.Format("Successfully applied water, reduced maturation time by {0} minutes, gained {1} Home EXP", reduceTime, resHomeExp), true);
        AudioManager.PlayAudio("Sound/Game/jiaoshui");
        // The plot is queued for a redraw only when its new status is NeedWater; for other results
        // the model stays as it is.
        if (status == ConStr.LandStatus.NeedWater)
        {
            home.NeedUpdateLandIDList.Add(landID);
        }

        // The open field detail panel is destroyed so that it does not keep showing the plot's
        // state from before the action.
        UnityEngine.Object.Destroy(GameEnvironment.GetInstance.transform.Find("NormalLayer/FieldDetail").gameObject);
        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// Handles picking one plot: the plot is reset from the reply, harvested items are added to the
    /// bag, and the message names the main yield and an optional extra yield.
    /// </summary>
    public static void OnLandPick(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        int landID = (int)actionResult["LandID"];
        int status = (int)actionResult["Status"];
        int seedID = (int)actionResult["SeedID"];
        int matureLeftTime = (int)actionResult["MatureLeftTime"];
        home.UpdateLand(landID, status, seedID, matureLeftTime);

        ActionResult[] addItemList = (ActionResult[])actionResult["AddItemList"];
        for (int i = 0; i < addItemList.Length; i++)
        {
            home.SetBagItemNum(addItemList[i], "NewItemUUID", "NewItemId", "FreePropNum", "LimitPropNum");
        }

        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;

        int realAddItemID = (int)actionResult["RealAddItemID"];
        int realAddItemNum = (int)actionResult["RealAddItemNum"];
        int realAddRandomItemID = (int)actionResult["RealAddRandomItemID"];
        int realAddRandomItemNum = (int)actionResult["RealAddRandomItemNum"];
        string itemName = HomeItemData.GetInstance.GetItemName(realAddItemID);
        string msg;
        // The extra item is mentioned only when its id is non-zero and its count is above zero;
        // otherwise the shorter message is used.
        if (realAddRandomItemID != 0 && realAddRandomItemNum > 0) {
            string itemNameEx = HomeItemData.GetInstance.GetItemName(realAddRandomItemID);
            msg = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Successfully picked, obtained {0} {1}, {2} {3}, {4} Home EXP", itemName, realAddItemNum, itemNameEx, realAddRandomItemNum, resHomeExp) : string.Format("采摘成功，获得{0}{1}个，{2}{3}个，家园经验加{4}", itemName, realAddItemNum, itemNameEx, realAddRandomItemNum, resHomeExp);
        } else {
            msg = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Successfully picked, obtained {0} {1}, {2} Home EXP", itemName, realAddItemNum, resHomeExp) : string.Format("采摘成功，获得{0}{1}个，家园经验加{2}", itemName, realAddItemNum, resHomeExp);
        }
        // The message is already built in the active language, so no second-language text is
        // passed.
        GameBase.Msg(msg, null, true);
        ChatJyLayer chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatLayer != null) {
            ChatInfo info = new ChatInfo();
            info.msg = msg;
            info.dateTime = System.DateTime.Now;
            chatLayer.AddSystemChat(info);
        }

        home.NeedUpdateLandIDList.Add(landID);

        // Like the single water and weed handlers, the detail panel is closed before the manager
        // refreshes.
        UnityEngine.Object.Destroy(GameEnvironment.GetInstance.transform.Find("NormalLayer/FieldDetail").gameObject);
        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
        AudioManager.PlayAudio("Sound/Game/caizhai");
    }

    /// <summary>
    /// Handles clearing one plot: the plot is updated, the home level figures are stored, and the
    /// plot is queued for a redraw.
    /// </summary>
    public static void OnLandWeed(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        int landID = (int)actionResult["LandID"];
        int status = (int)actionResult["Status"];
        int seedID = (int)actionResult["SeedID"];
        int matureLeftTime = (int)actionResult["MatureLeftTime"];
        home.UpdateLand(landID, status, seedID, matureLeftTime);

        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;
        GameBase.Msg("铲除成功，获得" + resHomeExp.ToString() + "家园经验", "Successfully eradicated and gain " + resHomeExp.ToString() + " Home EXP", true);

        home.NeedUpdateLandIDList.Add(landID);

        UnityEngine.Object.Destroy(GameEnvironment.GetInstance.transform.Find("NormalLayer/FieldDetail").gameObject);
        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// Handles pick-all: every returned plot is updated and queued, and the harvest is merged by
    /// item id into a single message.
    /// </summary>
    public static void OnAllLandPick(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;

        ActionResult[] landList = (ActionResult[])actionResult["LandList"];
        for (int i = 0; i < landList.Length; i++)
        {
            int landID = (int)landList[i]["LandID"];
            int status = (int)landList[i]["Status"];
            int seedID = (int)landList[i]["SeedID"];
            int matureLeftTime = (int)landList[i]["MatureLeftTime"];
            home.UpdateLand(landID, status, seedID, matureLeftTime);
            home.NeedUpdateLandIDList.Add(landID);
        }

        ActionResult[] addItemList = (ActionResult[])actionResult["AddItemList"];
        for (int i = 0; i < addItemList.Length; i++)
        {
            home.SetBagItemNum(addItemList[i], "NewItemUUID", "NewItemId", "FreePropNum", "LimitPropNum");
        }
        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;

        StringBuilder itemList = new StringBuilder();
        ActionResult[] propList = (ActionResult[])actionResult["PropList"];
        string msg = null;

        // Counts are summed per item id, so two entries of item 12 with 5 and 3 become one entry
        // of 8.
        Dictionary<int, int> dict = new Dictionary<int, int>();
        for (int i = 0; i < propList.Length; i++)
        {
            int realAddItemID = (int)propList[i]["RealAddItemID"];
            int realAddItemNum = (int)propList[i]["RealAddItemNum"];
            if (dict.ContainsKey(realAddItemID))
            {
                dict[realAddItemID] += realAddItemNum;
            } else
            {
                dict[realAddItemID] = realAddItemNum;
            }
        }
        foreach (var v in dict)
        {
            // Each piece begins with its own separator, giving for example "obtained, 8 Peach, 2
            // Plum" in English or "获得，桃8个" in Chinese. The English form puts the count before the
            // name.
            itemList.AppendFormat(PlatformAdaptManage.GetInstance.UseEnglish ? ", {1} {0}" : "，{0}{1}个", HomeItemData.GetInstance.GetItemName(v.Key), v.Value);
        }

        // The result depends on PropList alone, so plots can still be updated and queued while the
        // player is told there was nothing to pick.
        if (propList.Length > 0)
        {
            msg = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("Successfully picked, obtained{0}. Gain {1} Home EXP", itemList.ToString(), resHomeExp) : string.Format("采摘成功，获得{0}，家园经验加{1}", itemList.ToString(), resHomeExp);
            GameBase.Msg(msg, null, true);
            ChatJyLayer chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            if (chatLayer != null) {
                ChatInfo info = new ChatInfo();
                info.msg = msg;
                info.dateTime = System.DateTime.Now;
                chatLayer.AddSystemChat(info);
            }
        } else
        {
            GameBase.Msg("没有可以采摘的", "There's nothing to pick", true);
        }

        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
        AudioManager.PlayAudio("Sound/Game/caizhai");
    }

    /// <summary>
    /// Handles plant-all: one seed stack in the bag is updated, every returned plot is updated and
    /// queued, and one chat line lists each planting.
    /// </summary>
    public static void OnAllLandPlant(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "SeedID", "FreePropNum", "LimitPropNum");

        ActionResult[] landList = (ActionResult[])actionResult["LandList"];
        string msg = PlatformAdaptManage.GetInstance.UseEnglish ? "You planted " : "你种植了";

        for (int i = 0; i < landList.Length; i++)
        {
            int landID = (int)landList[i]["LandID"];
            int status = (int)landList[i]["Status"];
            int seedID = (int)landList[i]["SeedID"];
            int matureLeftTime = (int)landList[i]["MatureLeftTime"];

            home.UpdateLand(landID, status, seedID, matureLeftTime);
            home.NeedUpdateLandIDList.Add(landID);
            string itemName = HomeItemData.GetInstance.GetItemName(seedID);
            // Each plot adds "name in field N" followed by a separator; plot ids are shown plus
            // one.
            msg += PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("{0} in field {1},", itemName, (landID + 1)) : string.Format("{0}在{1}号田园，", itemName, (landID + 1));
        }
        // Removes the last character, which is the separator added by the final loop pass. With an
        // empty LandList it removes the last character of the opening phrase.
        msg = msg.Substring(0, msg.Length - 1);
        ChatJyLayer chatLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
        if (chatLayer != null) {
            ChatInfo info = new ChatInfo();
            info.msg = msg;
            info.dateTime = System.DateTime.Now;
            chatLayer.AddSystemChat(info);
        }
        
        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;

        AudioManager.PlayAudio("Voice/Wine/zhongzhichenggong");
        GameBase.Msg(string.Format("获得{0}家园经验", resHomeExp), string.Format("Gain {0} Home EXP", resHomeExp), true);

        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// Handles water-all: one item stack in the bag is updated and every returned plot is updated,
    /// and the message reports how many plots were watered.
    /// </summary>
    public static void OnAllLandFeed(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");

        ActionResult[] landList = (ActionResult[])actionResult["LandList"];
        foreach (ActionResult landInfo in landList)
        {
            int landID = (int)landInfo["LandID"];
            int status = (int)landInfo["Status"];
            int seedID = (int)landInfo["SeedID"];
            int matureLeftTime = (int)landInfo["MatureLeftTime"];

            home.UpdateLand(landID, status, seedID, matureLeftTime);
            // As in OnLandFeed, only plots whose new status is NeedWater are queued for a redraw.
            if (status == ConStr.LandStatus.NeedWater)
            {
                home.NeedUpdateLandIDList.Add(landID);
            }
        }

        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;
        // The count in the message is the number of plots in the reply, not the number that were
        // queued.
        GameBase.Msg(string.Format("一键施水成功，共对{0}个田园施水，获得{1}家园经验", landList.Length, resHomeExp), string.Format("One click successful watering, watering {0} fields and gaining {1} Home EXP", landList.Length, resHomeExp), true);
        AudioManager.PlayAudio("Sound/Game/jiaoshui");

        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// Handles weed-all: every returned plot is updated and queued without exception, and the
    /// message reports the plot count.
    /// </summary>
    public static void OnAllLandWeed(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        ActionResult[] landList = (ActionResult[])actionResult["LandList"];
        foreach (ActionResult landInfo in landList)
        {
            int landID = (int)landInfo["LandID"];
            int status = (int)landInfo["Status"];
            int seedID = (int)landInfo["SeedID"];
            int matureLeftTime = (int)landInfo["MatureLeftTime"];
            home.UpdateLand(landID, status, seedID, matureLeftTime);
            home.NeedUpdateLandIDList.Add(landID);
        }
        int homeLevel = (int)actionResult["HomeLevel"];
        int homeExp = (int)actionResult["HomeExp"];
        int homeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        int resHomeExp = (int)actionResult["GetHomeExp"];
        home.HomeLevel = homeLevel;
        home.HomeExp = homeExp;
        home.HomeLevelUpExp = homeLevelUpExp;
        GameBase.Msg(string.Format("一键铲除成功，共对{0}个田园铲除，获得{1}家园经验", landList.Length, resHomeExp), string.Format("Successfully eradicated {0} fields, gaining {1} Home EXP", landList.Length, resHomeExp), true);

        JiaYuanManagerLayer jiaYuanManager = GameEnvironment.GetInstance.GetSceneLayerController<JiaYuanManagerLayer>("ManagerJy");
        if (jiaYuanManager != null)
        {
            jiaYuanManager.UpdateLandInfo();
        }
    }

    /// <summary>
    /// Applies a plot sync pushed by the server; it is used only when it concerns the player's own
    /// home or the friend home being viewed.
    /// </summary>
    public static void OnLandSyn(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        int roleId = (int)actionResult["RoleId"];
        if (home.RoleId == roleId || home.FriendHomeId == roleId)
        {
            ActionResult[] landList = (ActionResult[])actionResult["LandList"];
            for (int i = 0; i < landList.Length; i++)
            {
                int landID = (int)landList[i]["LandID"];
                // Status is read as a byte here, while the other land handlers read it as int.
                int status = (byte)landList[i]["Status"];
                int seedID = (int)landList[i]["SeedID"];
                int matureLeftTime = (int)landList[i]["MatureLeftTime"];
                home.UpdateLand(landID, status, seedID, matureLeftTime);
                // The manager panel is not refreshed here, so the queued plots are redrawn
                // whenever NeedUpdateLandIDList is next handled.
                home.NeedUpdateLandIDList.Add(landID);
            }
        }
    }

    /// <summary>
    /// Applies a building change to the 3D home: building id 0 removes the building with that UUID,
    /// the two pet building types are added as kids with a name, and any other id is added as a
    /// building.
    /// </summary>
    public static void OnHomeBuildingChange(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GameObject objHome3D = GameObject.FindWithTag("3DRoot");
        if (objHome3D != null)
        {
            JiaYuanLayer jiaYuanLayer = objHome3D.GetComponent<JiaYuanLayer>();
            string uuid = (string)actionResult["UUID"];
            byte buildingId = (byte)actionResult["BuildingId"];
            if (buildingId == 0)
            {
                //删除建筑物
                jiaYuanLayer.RemoveBuilding(uuid);
            } else if (buildingId == (byte)ConStr.HomeBuilding.DogBuilding || buildingId == (byte)ConStr.HomeBuilding.MaoBuilding)
            {
                // 小宠物的特殊处理
                string name = (string)actionResult["Name"];
                if (string.IsNullOrEmpty(name)) { // protobuf比较坑，对于客户端来讲，如果为长度==0的字段等于没有收到，这样就没法正确区分未赋初始值与空名字
                    // When no name arrives, a default is looked up with the building id plus 395
                    // as the key.
                    name = PetData.GetInstance.GetName(buildingId + 395);
                }
                // Positions come as integers scaled by 10000, so PosX 152000 becomes 15.2f.
                jiaYuanLayer.AddKid(uuid, buildingId, (int)actionResult["PosX"] * 0.0001f, (int)actionResult["PosY"] * 0.0001f, name);
            } else {
                jiaYuanLayer.AddBuilding(uuid, buildingId, (int)actionResult["PosX"] * 0.0001f, (int)actionResult["PosY"] * 0.0001f, (int)actionResult["BelongId"]);
            }
        }
    }

    //放置家园建筑物
    public static void OnSetHomeBuilding(ActionResult actionResult)
    {
        // Only the bag count of the placed item is updated and a message is shown; the building
        // itself appears through OnHomeBuildingChange.
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.SetBagItemNum(actionResult, "", "ItemId", "FreeItemNum", "LimitItemNum");
        GameBase.Msg("放置成功", "Placement successful", true);

    }

    public static void OnRemoveHomeBuilding(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        // The stored item returns to the bag under its UUID and item id, using the FreeItemNum and
        // LimitItemNum keys.
        home.SetBagItemNum(actionResult, "ItemUUID", "ItemId", "FreeItemNum", "LimitItemNum");
        GameBase.Msg("收起成功", "Successfully retracted", true);
        GameObject objHome3D = GameObject.FindWithTag("3DRoot");
        if (objHome3D != null)
        {
            JiaYuanLayer jiaYuanLayer = objHome3D.GetComponent<JiaYuanLayer>();
            if (jiaYuanLayer != null)
            {
                // Stamps the current game time on the layer; only the stamp is set here, and the
                // layer itself decides what to do with it.
                jiaYuanLayer.readyToRemoveBuildingDialogTime = Time.time;
            }
        }
    }

    /// <summary>
    /// Stores the new spirit-stone balance and, when the player is in their own home with map id
    /// 255, shows the new name on the map.
    /// </summary>
    public static void OnChangeHomeName(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        string homeName = (string)actionResult["HomeName"];
        GameBase.Msg("修改家园名称成功", "Successfully modified home name", true);
        GlobalHome home = Global.GetInstance.Fairyland;
        home.Lingshi = (int)actionResult["CurLingshi"];
        if (home.CurMapId == 255 && home.IsMyHome())
        {
            MyWorldLayer.GetInstance.SetMapName(homeName);
        }
    }

    /// <summary>
    /// Stores the reply's home level figures and shows the amount of experience gained.
    /// </summary>
    public static void OnGetHomeExp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        home.HomeLevel = (int)actionResult["HomeLevel"];
        home.HomeExp = (int)actionResult["HomeExp"];
        home.HomeLevelUpExp = (int)actionResult["HomeLevelUpExp"];
        // The gained amount is read twice from the reply, once for each language.
        GameBase.Msg(String.Format("获得{0}家园经验", (int)actionResult["GetHomeExp"]), String.Format("Gain {0} Home EXP", (int)actionResult["GetHomeExp"]), true);

    }

    /// <summary>
    /// After a move the balances and home level are stored first and then the world map is entered
    /// again, so the new home loads with the updated state.
    /// </summary>
    public static void OnChangeHome(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GameBase.Msg("搬家成功", "Successfully moved", true);
        GlobalHome home = Global.GetInstance.Fairyland;
        home.Lingshi = (int)actionResult["LingStone"];
        home.ShareHome = (int)actionResult["ShareHome"];
        home.HomeLevel = (int)actionResult["HomeLevel"];
        home.HomeExp = (int)actionResult["HomeExp"];
        MapEnc.EnterWorldMap(6, 300, 300);
    }

    /// <summary>
    /// Shows a success message and lets an open GuZheng layer know that its save went through.
    /// </summary>
    public static void OnSetGuzheng(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GameBase.Msg("设置成功", "Setup successful", true);
        GuZhengLayer guZhengLayer = GameEnvironment.GetInstance.GetSceneLayerController<GuZhengLayer>("GuZheng");
        if (guZhengLayer != null)
        {
            guZhengLayer.OnSaveSuccess();
        }
    }

    /// <summary>
    /// Opens the GuZheng scene only at the player's own home and, once it has loaded, fills in the
    /// saved index and score; at other homes the reply is ignored.
    /// </summary>
    public static void OnGetGuzheng(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        if (home.IsMyHome())
        {
            GameEnvironment.GetInstance.LoadScene("GuZheng", false, false, delegate (GameObject uiLayer)
            {
                GuZhengLayer guZhengLayer = uiLayer.GetComponent<GuZhengLayer>();
                // actionResult is captured by the callback, so the fields are read only after the
                // scene load completes.
                guZhengLayer.SetText((byte)actionResult["Index"], (string)actionResult["Score"]);
            });
        }
    }

    // 许愿树
    public static void OnGetWishTree(ActionResult actionResult)
    {
        // Builds the wishing tree dialog from the progress count and the next allowed wish time,
        // offering wish, claim and record options as the state allows.
        if (actionResult == null)
        {
            return;
        }
        byte count = (byte)actionResult["Count"];
        DateTime nextTime = (DateTime)actionResult["NextTime"];
        // The language is read once, and the dialog callback below uses this captured value.
        bool en = PlatformAdaptManage.GetInstance.UseEnglish;
        GameBase.CreateDialog((DialogLayer dl) =>
        {
            // A count of 11 is treated as a cooldown state: it is shown as 10 and followed by the
            // time left. Since the count becomes 10, neither the wish option nor the claim option
            // is added, and only the record option stays.
            bool invalid = count == 11;
            if (invalid)
            {
                count = 10;
            } 
            string tip = (en ? "Wishing Progress " : "许愿进度") + count;
            if (count < 10)
            {
                tip += en ? ". If the progress of the wish reaches 10, the owner can receive the wish fruit" : "，许愿进度达到10，主人可领取许愿果";
            }
            if (invalid)
            {
                // The remaining time is NextTime minus the current UTC time shifted by eight
                // hours. If the result is zero or negative, no time text is added.
                int passed = (int)(nextTime - DateTime.UtcNow.AddHours(8)).TotalSeconds;
                if (passed > 0)
                {
                    // For example, 3725 seconds splits into 1 hour, 2 minutes and 5 seconds; parts
                    // that are zero are left out of the text.
                    int hours = passed / 3600;
                    int minutes = passed % 3600 / 60;
                    int second = passed % 60;
                    tip += en ? ". You can make a wish in ": "，";
                    if (hours > 0)
                    {
                        tip = tip + hours + (en ? " hour" : "小时");
                    }
                    if (minutes > 0)
                    {
                        tip = tip + minutes + (en ? " minutes" : "分钟");
                    }
                    if (second > 0)
                    {
                        tip = tip + second + (en ? " seconds" : "秒");
                    }
                    if (!en)
                    {
                        tip += "后可以许愿";
                    }
                }
            }
            dl.SetContent("许愿树", tip, true, null, "Wishing Tree");
            // Below 10 anyone can wish. At exactly 10 without the cooldown only the owner gets the
            // claim option, so visitors see just the records.
            if (count < 10)
            {
                dl.AddOption("许愿", () => 
                {
                    if (Global.GetInstance.Fairyland.IsMyHome())
                    {
                        HomeLogicEnc.MakeWish(0);
                    }
                    else
                    {
                        // When visiting, the wish is sent for FriendHomeId, or for RoleId when
                        // FriendHomeId is 0; at the player's own home it is sent with 0.
                        HomeLogicEnc.MakeWish(Global.GetInstance.Fairyland.FriendHomeId == 0 ? Global.GetInstance.Fairyland.RoleId: Global.GetInstance.Fairyland.FriendHomeId);
                    }
                }, "Wish");
            }
            else
            {
                if (!invalid)
                {
                    // 可以领取
                    if (Global.GetInstance.Fairyland.IsMyHome())
                    {
                        dl.AddOption("领取奖励", () => { HomeLogicEnc.GetWishAward(); }, "Claim reward");
                    }
                }
            }
            // The record option is added in every state.
            dl.AddOption("查看许愿记录", () => { HomeLogicEnc.GetWishRecord(); }, "View wish records");
        });
    }

    /// <summary>
    /// Opens the WishRecord scene and, once it has loaded, hands it the reply's string array of
    /// records.
    /// </summary>
    public static void OnGetWishRecord(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GameEnvironment.GetInstance.LoadScene("WishRecord", false, false, delegate (GameObject uiLayer)
        {
            WishRecordLayer wishRecordLayer = uiLayer.GetComponent<WishRecordLayer>();
            wishRecordLayer.SetRecordList((string[]) actionResult["RecordList"]);
        });
    }
}
