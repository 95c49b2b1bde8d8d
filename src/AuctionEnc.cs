/// <summary>
/// Sends auction requests on the Fairyland connection. An empty request (3400) is answered by
/// AuctionDec.OnGetInfo, and bids carry an item Uuid and a Mult value, sent as 3401 or 3402, both
/// answered by AuctionDec.OnBid.
/// </summary>
public class AuctionEnc {
    /// <summary>
    /// 获取拍卖商品
    /// </summary>
    public static void GetAuctionInfo() {
        ActionParam param = new ActionParam();
        Global.GetInstance.FairylandNet.Send(3400, AuctionDec.OnGetInfo, param);
    }

    /// <summary>
    /// 竞拍
    /// </summary>
    public static void Bid(string uuid, ushort mult) {
        ActionParam param = new ActionParam();
        param["Uuid"] = uuid;
        param["Mult"] = mult;
        Global.GetInstance.FairylandNet.Send(3401, AuctionDec.OnBid, param);
    }

    //自动竞拍

    public static void AutoBid(string uuid, ushort mult) {
        ActionParam param = new ActionParam();
        param["Uuid"] = uuid;
        param["Mult"] = mult;
        // Same fields and reply handler as Bid; only the message id differs.
        Global.GetInstance.FairylandNet.Send(3402, AuctionDec.OnBid, param);
    }
}
