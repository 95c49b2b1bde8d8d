/*
 * Sends payment, rebate, activity, data-transfer, gift-code and experience-recovery requests. Most
 * calls pass a null handler to FairylandNet.Send. The activity list, gift code and experience
 * calls pass a RechargeDec handler and a trailing true, and the last method passes
 * RechargeDec.OnGetPaoPao. Many parameter objects are empty, and ids go under keys whose case
 * differs between calls ("activityId", "ActivityId", "rewardId").
 */
using UnityEngine;

public class RechargeEnc
{
    /// <summary>
    /// 创建支付晶订单
    /// </summary>
    /// <param name="nDiamond">晶晶数</param>
    /// <param name="payMode">支付方式: "ali"--支付宝</param>
    public static void CreateDiamondOrder(int nDiamond, string payMode)
    {
        // Where Unity assertions are compiled in, a non-positive amount logs an assertion. The
        // check below then returns without sending, so a count of 0 or -5 never creates an order
        // in any build.
        Debug.Assert(0 < nDiamond);
        if (nDiamond <= 0) return;
        ActionParam param = new ActionParam();
        param["XianStone"] = nDiamond; //晶个数
        // payMode is sent as the caller gives it.
        param["PayMode"] = payMode;    //: "ali"--支付宝
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.MT_PURCHASE_FROMSHOP,
                null,
                param);
    }

    public static void CreateDiamondOrderWeixin(int nDiamond)
    {
        // Same guard as CreateDiamondOrder; this variant sends no PayMode and uses its own
        // command.
        Debug.Assert(0 < nDiamond);
        if (nDiamond <= 0) return;
        ActionParam param = new ActionParam();
        param["XianStone"] = nDiamond; //晶个数
        Global.GetInstance.FairylandNet.Send(
                (int)MainCmd.MT_WE_CHART_PAR,
                null,
                param);
    }

    //充值返利信息
    internal static void GetRebateInfo()
    {
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_GET_PAY_BAC_INFO,
            null,
            new ActionParam());
    }

    //领取充值返利
    internal static void GetRebateAward()
    {
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_GET_PAY_BAC_AWARD,
            null,
            new ActionParam());
    }

    //领取运营活动每日充值
    internal static void GetDailyRechargeAwardInfo()
    {
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_MYGIFT_EVERYDAY_REC_INFO,
            null,
            new ActionParam());
    }

    //领取运营活动_每日充值_还在领取奖励
    internal static void ConfirmDailyRechargeReward(int nActivityId)
    {
        ActionParam param = new ActionParam();
        // Daily and cumulative reward claims both send the activity id as an int under
        // "activityId".
        param["activityId"] = nActivityId;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_MYGIFT_EVERYDAY_REC_GET,
            null,
            param);
    }

    //领取运营活动_累计充值_信息
    internal static void GetTotalRechargeAwardInfo()
    {
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_MYGIFT_ALL_RECHARGE_INFO,
            null,
            new ActionParam());
    }

    //领取运营活动_累计充值_领取奖励
    internal static void ConfirmTotalRechargeReward(int nActivityId)
    {
        ActionParam param = new ActionParam();
        param["activityId"] = nActivityId;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_MYGIFT_ALL_RECHARGE_GET,
            null,
            param);
    }

    //充值送信息
    internal static void GetRechargeInfo(byte activityType)
    {
        ActionParam param = new ActionParam();
        // ActivityType is a byte chosen by the caller.
        param["ActivityType"] = activityType;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_GET_ACTIVITY_INFO,
            null,
            param);
    }

    //充值送领取奖励
    internal static void GetRechargeReward(int nActivityId)
    {
        ActionParam param = new ActionParam();
        param["activityId"] = nActivityId;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_REC_ACTIVITY_REWARD,
            null,
            param);
    }

    //充值排行榜
    internal static void GetRechargeRank()
    {
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_CMD_RECHARGE_RANK,
            null,
            param);
    }

    //新老角色数据转移
    internal static void GetRechargeTransfer()
    {
        ActionParam param = new ActionParam();

        // Sends no arguments; the two calls below use separate commands, and only the last one
        // takes the old role id.
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_DATA_MOVE,
            null,
            param);
    }

    //获取数据转移所需的信息
    internal static void GetRechargeTransferInfo()
    {
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_DATA_MOVE_INFO,
            null,
            param);
    }

    //通过旧角色ID获得数据转移的结果
    internal static void GetOldRechargeTransfer(int oldRoleId)
    {
        ActionParam param = new ActionParam();
        param["OldRoleId"] = oldRoleId;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_DATA_MOVE_RESULT,
            null,
            param);
    }

    //首冲活动领取晶晶
    internal static void GetRechargeMoney()
    {
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_GET_XIANSTONE,
            null,
            param);
    }

    internal static void GetCumulativeConsumeInfo()
    {
        // Assert(false) logs on every call where assertions are compiled in, and the request is
        // still sent afterwards.
        Debug.Assert(false, "累计消耗有礼,这功能暂时没用");
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_CONSUMPTION_INFO,
            null,
            param);
    }

    //累计消耗有礼
    internal static void GetRewardCumulativeConsume(int activityId)
    {
        // As above, the assertion logs and the claim is still sent, with the id under
        // "ActivityId".
        Debug.Assert(false, "累计消耗有礼,这功能暂时没用");
        ActionParam param = new ActionParam();
        param["ActivityId"] = activityId;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.C2S_CONSUMPTION_GET,
            null,
            param);
    }

    //获得活动信息列表
    internal static void GetActivityInfo()
    {
        // Passes the RechargeDec handler with a fourth argument of true, as do the gift code and
        // experience calls below.
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_ACTIVITY_LIST_INFO,
            RechargeDec.OnGetActivityInfo,
            new ActionParam(),
            true);
        
    }

    //兑换礼包码
    internal static void ExchangeGiftCode(string code)
    {
        ActionParam param = new ActionParam();
        // The code string is sent unchanged under "Code".
        param["Code"] = code;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_GET_GIFTCODE,
            RechargeDec.OnExchangeGiftCode,
            param,
            true);
     
    }

    //获得找回经验的信息
    internal static void FindExpInfo()
    {
        ActionParam param = new ActionParam();

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_GET_USE_EXP_INFO,
            RechargeDec.OnGetFindExpInfo,
            param,
            true);
    }

    //找回经验
    internal static void FindExp(byte type)
    {
        ActionParam param = new ActionParam();
        param["Type"] = (byte)type;

        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_CMD_USE_EXP,
            RechargeDec.OnFindExpSuccess,
            param,
            true);
    }
    //福利--积分达成奖励
    internal static void CumulativeActivityDegreeAward(int awardId)
    {
        ActionParam param = new ActionParam();
        // awardId is narrowed to a byte, so only 0 to 255 go through intact; 300 would be sent as
        // 44.
        param["rewardId"] = (byte)awardId;
        Global.GetInstance.FairylandNet.Send(
            (int)MainCmd.CS_GET_CUMULATIVE_ACTIVITY_AWARD,
            RechargeDec.OnGetPaoPao,
            param);
    }
}
