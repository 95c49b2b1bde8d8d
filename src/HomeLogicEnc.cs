/// <summary>
/// Builds home-system requests (shop, bag, land, building, naming, guzheng and wish-tree calls) and
/// hands them to Global.GetInstance.FairylandNet. Most methods wrap their arguments in a new
/// ActionParam and call Send with an EnumSprotoType and a HomeLogicDec handler. Four pass null
/// instead of a parameter object, one routes its reply to FriendJyDec, and three use SendReplyAsync
/// with no handler. LandWaterFriend, LandPickFriend and LandWeed read Fairyland.FriendHomeId at
/// call time, so that id must be set before they run. SetHomeBuilding reads the player's current
/// position from RoleController.
/// </summary>
public class HomeLogicEnc
{
    //è¯·æ±èæ¾åååè¡¨
    public static void ReqHomeShopInfoList(int shopType)
    {
        ActionParam param = new ActionParam();
        // The int is cast down to byte before sending; in the default unchecked context values
        // above 255 wrap, e.g. 257 becomes 1.
        param["ShopType"] = (byte)shopType;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rReqHomeShopInfoList, HomeLogicDec.OnReqHomeShopInfoList, param);
    }

    //è´­ä¹°åå
    public static void BuyHomeShopItem(int goodID, int buyNum, byte shopType,int roleId=0)
    {
        ActionParam param = new ActionParam();
        param["GoodID"] = goodID;
        param["BuyNum"] = buyNum;
        param["ShopType"] = shopType;
        // roleId defaults to 0, so callers that omit it still send a FriendID field, with the
        // value 0.
        param["FriendID"] = roleId;
        
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rBuyHomeShopItem, HomeLogicDec.OnBuyHomeShopItem, param);
    }

    //è¯·æ±æåç©åIDåè¡¨
    public static void ReqHomeItemIdList()
    {
        // Passes null instead of an ActionParam because the request has no fields;
        // ReqExchangeInfoList, ReqLandInfoList and AllLandWater do the same.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rReqHomeItemIdList, HomeLogicDec.OnReqHomeItemIdList, null);
    }

    //è¯·æ±æåç©åä¿¡æ¯åè¡¨
    public static void ReqHomeBagInfoList(string idList)
    {
        ActionParam param = new ActionParam();
        // idList goes out as one string under ItemUUIDList; this method does not split, check or
        // join ids.
        param["ItemUUIDList"] = idList;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rReqHomeItemInfoList, HomeLogicDec.OnReqHomeBagInfoList, param);
    }

    //åºåæåç©å
    public static void SellHomeBagItem(string itemUUID, int num)
    {
        ActionParam param = new ActionParam();
        param["ItemUUID"] = itemUUID;
        param["Num"] = num;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rSellHomeBagItem, HomeLogicDec.OnSellHomeBagItem, param);
    }

    //ä¸é®åºåæè¢ç©åº
    public static void SellAllHomeBagItem(int bagType)
    {
        ActionParam param = new ActionParam();
        param["BagType"] = bagType;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rSellAllHomeBagItem, HomeLogicDec.OnSellAllHomeBagItem, param);
    }

    //è¯·æ±åå¸å®¶å·æ¢ä¿¡æ¯åè¡¨
    public static void ReqExchangeInfoList()
    {
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rReqExchangeInfoList, HomeLogicDec.OnReqExchangeInfoList, null);
    }

    //å¼å§æ¢ä¹
    public static void Exchange(int exchangeID)
    {
        ActionParam param = new ActionParam();
        param["ExchangeID"] = exchangeID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rExchange, HomeLogicDec.OnExchange, param);
    }

    //è¯·æ±å®¶åä¿¡æ¯åè¡¨
    public static void ReqLandInfoList()
    {
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rReqLandInfoList, HomeLogicDec.OnReqLandInfo, null);
    }

    //å¼éæ°åå°
    public static void OpenNewLand(int landID)
    {
        ActionParam param = new ActionParam();
        param["LandID"] = landID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rOpenNewLand, HomeLogicDec.OnOpenNewLand, param);
    }

    //ç§ç§
    public static void LandPlant(string itemUUID, int landID)
    {
        ActionParam param = new ActionParam();
        param["ItemUUID"] = itemUUID;
        param["LandID"] = landID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandPlant, HomeLogicDec.OnLandPlant, param);
    }

    //æµæ°´
    public static void LandWater(int landID)
    {
        ActionParam param = new ActionParam();
        param["LandID"] = landID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandWater, HomeLogicDec.OnLandWater, param);
    }

    //æµæ°´
    public static void LandWaterFriend(int landID)
    {
        ActionParam param = new ActionParam();
        param["LandID"] = landID;
        // The target home comes from Fairyland.FriendHomeId as it stands at call time, not from an
        // argument, so it must already hold the intended id.
        param["RoleId"] = Global.GetInstance.Fairyland.FriendHomeId;
        // Shares HomeLogicDec.OnLandWater with LandWater and AllLandWater, so that handler
        // receives replies to rLandWater, rLandWaterFriend and rAllLandWater alike.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandWaterFriend, HomeLogicDec.OnLandWater, param);
    }
    //æ½è¹
    public static void LandFeed(string itemUUID, int landID)
    {
        ActionParam param = new ActionParam();
        param["ItemUUID"] = itemUUID;
        param["LandID"] = landID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandFeed, HomeLogicDec.OnLandFeed, param);
    }

    //éç§
    public static void LandPick(int landID)
    {
        ActionParam param = new ActionParam();
        param["LandID"] = landID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandPick, HomeLogicDec.OnLandPick, param);
    }
    //å¥½åéç§
    public static void LandPickFriend(int landID)
    {
        ActionParam param = new ActionParam();
        param["LandID"] = landID;
        // Same source id as LandWaterFriend, but under the key FriendRoleId rather than RoleId;
        // the reply shares OnLandPick with LandPick.
        param["FriendRoleId"] = Global.GetInstance.Fairyland.FriendHomeId;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandPickFriend, HomeLogicDec.OnLandPick, param);
    }

    //é¤è
    public static void LandWeed(int landID)
    {
        ActionParam param = new ActionParam();
        param["LandID"] = landID;
        // LandWeed also attaches FriendHomeId as RoleId, so every weeding request carries whatever
        // friend id is currently stored, though the method takes no role argument.
        param["RoleId"] = Global.GetInstance.Fairyland.FriendHomeId;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rLandWeed, HomeLogicDec.OnLandWeed, param);
    }

    //ä¸é®éç§æææ°å°èä¿¡æ¯
    public static void AllLandPick()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAllLandPick, HomeLogicDec.OnAllLandPick, param);
    }

    //ä¸é®ç§æ¤æææ°å°èä¿¡æ¯
    public static void AllLandPlant(string uuid)
    {
        ActionParam param = new ActionParam();
        // One item UUID is sent for the whole batch, and no land id is given.
        param["ItemUUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAllLandPlant, HomeLogicDec.OnAllLandPlant, param);
    }

    //ä¸é®æµæ°´æææ°å°ä¿¡æ¯
    public static void AllLandWater()
    {
        // Unlike AllLandPick and AllLandWeed, which pass an empty ActionParam, this passes null,
        // and its reply reuses OnLandWater instead of a separate all-land handler.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAllLandWater, HomeLogicDec.OnLandWater, null);
    }

    //ä¸é®æ½è¹æææ°å°ä¿¡æ¯
    public static void AllLandFeed(string itemUUID)
    {
        ActionParam param = new ActionParam();
        param["ItemUUID"] = itemUUID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAllLandFeed, HomeLogicDec.OnAllLandFeed, param);
    }

    //ä¸é®é¤èæææ°å°ä¿¡æ¯
    public static void AllLandWeed()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAllLandWeed, HomeLogicDec.OnAllLandWeed, param);
    }

    //æ¾ç½®å®¶å·

    /// <summary>
    /// æ¾ç½®å®¶å·
    /// </summary>
    /// <param name="itemId"></param>
    public static void SetHomeBuilding(int itemId, int roleid)
    {
        ActionParam param = new ActionParam();
        // The item id is mapped through HomeItemData.GetSkillId and truncated to byte, so the
        // server receives that mapped id rather than itemId itself; mapped values above 255 would
        // wrap.
        param["BuildingId"] = (byte)HomeItemData.GetInstance.GetSkillId(itemId);
        // Position is sent as fixed-point: the coordinate times 10000, truncated toward zero by
        // the int cast, e.g. 3.14159 gives 31415.9 and is sent as 31415, and -1.23456 is sent as
        // -12345.
        param["PosX"] = (int)(RoleController.GetInstance.PosX * 10000);
        param["PosY"] = (int)(RoleController.GetInstance.PosY * 10000);
        param["RoleId"] = roleid;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rSetHomeBuilding, HomeLogicDec.OnSetHomeBuilding, param);
    }
    //ç§»é¤å®¶å·
    public static void RemoveHomeBuilding(string uuid)
    {
        ActionParam param = new ActionParam();
        param["UUID"] = uuid;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rRemoveHomeBuilding, HomeLogicDec.OnRemoveHomeBuilding, param);
    }


    //æ´æ¹å®¶åé¾å®¶åç§°
    public static void ChangeHomeName(string homeName)
    {
        ActionParam param = new ActionParam();
        param["HomeName"] = homeName;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rChangeHomeName, HomeLogicDec.OnChangeHomeName, param);
    }

    //æ´æ¹å®¶åé¾å®¶ç±»åï¼å¼æ¾ã/é«è
    public static void ChnageHomeType(int HomeType )
    {
        ActionParam param = new ActionParam();

        param["HomeType"] = HomeType;
        // The reply goes to FriendJyDec.OnChangeType rather than a HomeLogicDec handler, so
        // handling of this reply lives in that class.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rChangeHomeType, FriendJyDec.OnChangeType, param);
    }

    //è¯·æ±åæ¢å®¶å·ä¿¡æ¯åè¡¨
    public static void ChangeHome()
    {
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rChangeHome, HomeLogicDec.OnChangeHome, new ActionParam());
    }

    //è®¾ç½®åæ¯
    public static void SetGuzheng(byte index, string score)
    {
        ActionParam param = new ActionParam();
        // Keys here and in GetGuzheng, GetWishTree, MakeWish and GuzhengBroad are lower-case
        // ('index', 'score', 'userId', 'msg'), unlike most others in this class; keep them as
        // written.
        param["index"] = index;
        param["score"] = score;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rSetGuzheng, HomeLogicDec.OnSetGuzheng, param);
    }

    //è¯·æ±èæ¯
    public static void GetGuzheng(byte index)
    {
        ActionParam param = new ActionParam();
        param["index"] = index;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGetGuzheng, HomeLogicDec.OnGetGuzheng, param);
    }

    //è¯·æ±è®¸æ¿æ ä¿¡æ¯
    public static void GetWishTree(int userId)
    {
        ActionParam param = new ActionParam();
        param["userId"] = userId;

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGetWishTree, HomeLogicDec.OnGetWishTree, param);
    }

    //è®¸æ¿
    public static void MakeWish(int userId)
    {
        ActionParam param = new ActionParam();
        param["userId"] = userId;

        // SendReplyAsync is given a null handler and nothing here awaits or stores what it
        // returns, so this class reacts to no reply; GetWishAward and GuzhengBroad follow the same
        // pattern.
        Global.GetInstance.FairylandNet.SendReplyAsync(EnumSprotoType.rMakeWish, null, param);
    }

    //é¢å¥
    public static void GetWishAward()
    {
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.SendReplyAsync(EnumSprotoType.rGetWishAward, null, param);
    }

    public static void GetWishRecord()
    {
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rGetWishRecord, HomeLogicDec.OnGetWishRecord, param);
    }

    /// <summary>
    /// score and msg go out together under lower-case keys via SendReplyAsync, again with no
    /// handler.
    /// </summary>
    public static void GuzhengBroad(string score, string msg)
    {
        ActionParam param = new ActionParam();
        param["score"] = score;
        param["msg"] = msg;

        Global.GetInstance.FairylandNet.SendReplyAsync(EnumSprotoType.rGuzhengBroad, null, param);
    }
}
