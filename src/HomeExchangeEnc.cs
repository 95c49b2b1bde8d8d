/// <summary>
/// Builds exchange-market requests for FairylandNet. Each static method fills a fresh ActionParam
/// with its arguments under fixed string keys, then sends it with one EnumSprotoType code and the
/// HomeExchangeDec handler that takes the reply. The methods share no state and need no call order
/// between them.
/// </summary>
public class HomeExchangeEnc
{
    //å·æ°åºå·èææåè¡¨
    public static void RefreshExchangeList(int isRefresh)
    {
        ActionParam param = new ActionParam();
        param["IsRefresh"] = isRefresh;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskRefreshSellItemList, HomeExchangeDec.OnRefreshExchange, param);
    }
    //è·åææåè¡¨
    public static void GetExchangeList(byte goodType)
    {
        ActionParam param = new ActionParam();
        param["GoodType"] = goodType;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskSellItemTypeList, HomeExchangeDec.OnGetExchangeList, param);
    }
    //è·åææåè¡¨
    public static void GetMySellList()
    {
        ActionParam param = new ActionParam();
        // Sent with an empty ActionParam rather than null, so the request carries no fields at
        // all.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskSelfSellItmeList, HomeExchangeDec.OnGetMySellList, param);
    }
    //è·åæåææ
    public static void GetSell(int userId, string itemUuid, int itemId, int num, int price)
    {
        ActionParam param = new ActionParam();
        param["UserId"] = userId;
        param["ItemUuid"] = itemUuid;
        param["ItemId"] = itemId;
        param["Num"] = num;
        param["Price"] = price;
        // All five listing values go out in one request; nothing here checks num or price, so zero
        // or negative values are sent unchanged.
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskSellItem, HomeExchangeDec.OnGetSell, param);
    }

    //è·åæ¶åæåå¾
    public static void GetTakeBack(string sellUUID)
    {
        ActionParam param = new ActionParam();
        param["SellUUID"] = sellUUID;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskSelectSellItemCancel, HomeExchangeDec.OnGetTakeBack, param);
    }

    //è´­ä¹°ç©å®¶ææ
    public static void GetBuy(string sellUUId, int buyNum)
    {
        ActionParam param = new ActionParam();
        // The key is spelled 'sellUUId', unlike 'SellUUID' in GetTakeBack; keys are literal
        // strings, so each must stay exactly as written.
        param["sellUUId"] = sellUUId;
        param["BuyNum"] = buyNum;
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskBuyItem, HomeExchangeDec.OnGetBuy, param);
    }

    //æ©å±æåæ¬¡æ°
    public static void GetExpandSellLimit()
    {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(EnumSprotoType.rAskExtendItemCountLimit, HomeExchangeDec.OnGetExpandSellLimit, param);
    }
}
