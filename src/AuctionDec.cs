/*
 * Turns auction replies from the server into data for the auction screen. OnGetInfo converts each
 * entry of the "InfoList" array into an AuctionInfo, keeping server order, and hands the whole
 * array to the AuctionLayer controller. OnBid unpacks one bid result and forwards its fields to
 * the same controller. Both stop there when that layer is not found.
 */
using System;

/// <summary>
/// 拍卖服务器返回数据
/// </summary>
public class  AuctionDec
{
    /// <summary>
    /// 服务器返回拍卖信息
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetInfo(ActionResult actionResult)
    {

        // The array is sized from the reply's "InfoList" entries, so index i below matches entry
        // i; an empty list yields an empty array that is still passed to the layer.
        AuctionInfo[] infoList = new AuctionInfo[((ActionResult[])actionResult["InfoList"]).Length];

        for(int i = 0; i < infoList.Length; i++)
        {
            AuctionInfo info = new AuctionInfo();
            info.uuid = (string)((ActionResult[])actionResult["InfoList"])[i]["UUId"];
            info.Itemid = (UInt16)((ActionResult[])actionResult["InfoList"])[i]["Itemid"];
            info.BasePrice = (UInt32)((ActionResult[])actionResult["InfoList"])[i]["BasePrice"];
            info.NowMult = (UInt16)((ActionResult[])actionResult["InfoList"])[i]["NowMult"];
            info.Time = (string)((ActionResult[])actionResult["InfoList"])[i]["Time"];
            // Only a byte of exactly 1 counts as bidding; 0 or any other value gives false.
            info.isBiding = (Byte)((ActionResult[])actionResult["InfoList"])[i]["IsBiding"] == 1 ? true : false;
            info.MaxPrice= (UInt32)((ActionResult[])actionResult["InfoList"])[i]["MaxPrice"];
            
            infoList[i] = info;
        }
        AuctionLayer UI = GameEnvironment.GetInstance.GetSceneLayerController<AuctionLayer>("AuctionLayer");
        if (UI != null)
            UI.UpdatePanle(infoList);
    }
    /// <summary>
    /// 服务器返回出价信息
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnBid(ActionResult actionResult)
    {
        string UUId = (string)actionResult["UUId"];
        UInt16 NowMult = (UInt16)actionResult["NowMult"];
        Int32 Money = (Int32)actionResult["Money"];
        // Same rule as in OnGetInfo: only 1 means true.
        Boolean IsBiding= (Byte)actionResult["IsBiding"]==1? true:false;
        UInt32 MaxPrice = (UInt32)actionResult["MaxPrice"];
        AuctionLayer UI = GameEnvironment.GetInstance.GetSceneLayerController<AuctionLayer>("AuctionLayer");
        if (UI != null)
            UI.OnBid(UUId, NowMult, Money, IsBiding, MaxPrice);
    }
}
