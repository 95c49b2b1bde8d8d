/*
 * Handles server replies for payment orders, recharge rewards, recharge transfers and welfare
 * activities. Many handlers log and return on a null reply, read typed fields by key, and pass
 * them to the welfare panel FuliLayer only if it is open; some load that scene first. Order
 * creation picks native payment calls or browser pages by the reply's pay mode. After a reward
 * claim is confirmed, the handler asks RechargeEnc for the matching info again so fresh data is
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//充值活动
public class RechargeDec
{
    /// <summary>
    /// 创建订单请求的返回
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnCreateXianStoneOrder(ActionResult actionResult)
    {
        // A null reply is treated as a failed order: it is logged and no payment is started.
        if (actionResult == null)
        {
            Debug.Log("创建订单失败");
            return;
        }
        //调起微信支付
        string payMode = actionResult["PayMode"].ToString();
        // Pay mode picks the route. The two app modes pass server-supplied fields to native
        // payment through PlatformAdaptManage, the two web modes open a browser page keyed by
        // OutTradeNo, and any other value is only logged.
        if (payMode == "wechat_app")
        {
            string prepayId = actionResult["PrepayId"].ToString();
            string nonceStr = actionResult["NonceStr"].ToString();
            string timestamp = actionResult["TimeStamp"].ToString();
            string sign = actionResult["Sign"].ToString();
            PlatformAdaptManage.GetInstance.WeixinRecharge(prepayId, nonceStr, timestamp, sign);
        }
        else if(payMode == "alipay_app")
        {   //调起支付宝支付
            PlatformAdaptManage.GetInstance.AlipayRecharge((string)actionResult["AlipayOrderString"]);
        }
        else if(payMode == "alipay_web")
        {//打开网页链接支付
            // The site base is Global.official_website when GamePrefs.IsUseWebProxy is set,
            // otherwise a fixed host.
            Application.OpenURL((GamePrefs.IsUseWebProxy ? Global.official_website : "http://www.game.example/") + "recharge?OutTradeNo=" + (string)actionResult["OutTradeNo"]);
        }
        else if (payMode == "paypal")
        {
            // The lang query follows the client language: English gives en, otherwise traditional
            // Chinese gives zh-TW, otherwise zh-CN.
            Application.OpenURL((GamePrefs.IsUseWebProxy ? Global.official_website: "http://api.game.example/")  + "orders/Recharge/paypal/pay?outTradeNo=" + (string)actionResult["OutTradeNo"] + "&lang=" + (PlatformAdaptManage.GetInstance.UseEnglish ? "en" : (PlatformAdaptManage.GetInstance.UseTraditional ? "zh-TW" : "zh-CN")));
        }
        else
        {
            Debug.Log("不支持的支付方式");
        }
    }

    /// <summary>
    /// Same payment step as the first branch of OnCreateXianStoneOrder, but it does not read
    /// PayMode.
    /// </summary>
    public static void OnCreateXianStoneOrderWeixin(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("创建订单失败");
            return;
        }
        string prepayId = actionResult["PrepayId"].ToString();
        string nonceStr = actionResult["NonceStr"].ToString();
        string timestamp = actionResult["TimeStamp"].ToString();
        string sign = actionResult["Sign"].ToString();
        PlatformAdaptManage.GetInstance.WeixinRecharge(prepayId, nonceStr, timestamp, sign);
    }
    /// <summary>
    /// Welfare panel lookup shared by the handlers below; it returns null when the Fuli scene layer
    /// is not open.
    /// </summary>
    private static FuliLayer GetFuliLayer()
    {
        return GameEnvironment.GetInstance.GetSceneLayerController<FuliLayer>("Fuli");
    }

    /// <summary>
    /// 请求充值返利信息
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnGetRebateInfo(ActionResult actionResult)
    {

    }

    /// <summary>
    /// 请求领取充值返利
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnGetRebateAward(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetRebateAward err");
            return;
        }
        // The reply's final count is assigned to the local Xianshi rather than adding RebateCount,
        // so the local balance takes the server's value; the delta only appears in the message.
        int varyXianStone = (int)actionResult["RebateCount"];
        int finalXianStone = (int)actionResult["FinalCount"];
        Global.GetInstance.Fairyland.Xianshi = finalXianStone;
        GameBase.Msg("领取充值返利获得仙石" + varyXianStone, "You got " + varyXianStone + " Immortal Stone");
    }

    /// <summary>
    /// 请求领取首次充值仙石
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnRechargeOk(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnRechargeOk err");
            return;
        }
        int varyXianStone = (int)actionResult["VaryXianStone"];
        int finalXianStone = (int)actionResult["FinalXianStone"];
        // As with rebates, the final count replaces the local value and the increment is used only
        // for the message.
        Global.GetInstance.Fairyland.Xianshi = finalXianStone;
        GameBase.Msg("充值" + varyXianStone + "仙石成功，请在邮件领取仙石", "Recharge " + varyXianStone + " Immortal Stone successfully, please collect the Immortal Stone via mail");
    }

    /// <summary>
    /// 每日累计充值活动信息
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnGetDailyRechargeAwardInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetDailyRechargeAwardInfo err");
            return;
        }

        string show_str = "";
        int DailyTotalRechargeCountZoneSvr = (int)actionResult["DailyTotalRechargeCountZoneSvr"];
        float DailyTotalRechargeRmbYuanZoneSvr = (float)actionResult["DailyTotalRechargeRmbYuanZoneSvr"];
        int DailyTotalRechargeCount = (int)actionResult["DailyTotalRechargeCount"];
        float DailyTotalRechargeRmbYuan = (float)actionResult["DailyTotalRechargeRmbYuan"];
        // show_str only goes to the debug log at the end; the player never sees it.
        show_str += "今天已充值" + DailyTotalRechargeCount + "次，今天已充值" + DailyTotalRechargeRmbYuan + "元\r\n";
        ActionResult[] rewardList = (ActionResult[])actionResult["RewardList"];


        List<ActionResult> list = new List<ActionResult>();
        list.AddRange(rewardList);
        list = list.OrderBy(a => (int)a["RewardMailId"]).ToList();

        FuliLayer Layer = GetFuliLayer();
        if (Layer != null)
        {
            // Each claimed row with activity ID 1 to 3 sets slot ID-1 in this three-slot flag
            // array. For example, claimed IDs 1 and 3 give [1,0,1], and IDs above 3 are ignored.
            int[] array = new int[3];
            foreach (ActionResult row in list)
            {
                int rewardRoleId = (int)row["RewardRoleId"];
                int rechargeActivityId = (int)row["RechargeActivityId"];//奖励领取ID
                int rewardMailId = (int)row["RewardMailId"];
                DateTime rewardDatetime = (DateTime)row["RewardDatetime"];
                if (rechargeActivityId <= 3)
                {
                    array[rechargeActivityId - 1] = 1;
                }

            }
            Layer.UpdateDayRecharge(array, DailyTotalRechargeRmbYuanZoneSvr, DailyTotalRechargeCountZoneSvr, DailyTotalRechargeRmbYuan, DailyTotalRechargeCount);
        }
        Debug.Log(show_str);
    }

    /// <summary>
    /// 领取累积充值成功
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnConfirmDailyRechargeReward(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnConfirmDailyRechargeReward err");
            return;
        }
        GameBase.Msg("今天的积累充值活动奖励已领取成功，请查看邮件", "Claimed successfully. Please check your mail");

        // After the claim, the daily info is requested again so the panel data is fetched fresh.
        RechargeEnc.GetDailyRechargeAwardInfo();
    }

    internal static void OnGetTotalRechargeAwardInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetTotalRechargeAwardInfo err");
            return;
        }

        string show_str = "";
        int TotalRechargeCountZoneSvrRole = (int)actionResult["TotalRechargeCountZoneSvrRole"];
        float TotalRechargeRmbYuanZoneSvrRole = (float)actionResult["TotalRechargeRmbYuanZoneSvrRole"];
        int TotalRechargeCountZoneSvr = (int)actionResult["TotalRechargeCountZoneSvr"];
        float TotalRechargeRmbYuanZoneSvr = (float)actionResult["TotalRechargeRmbYuanZoneSvr"];
        int TotalRechargeCountZoneSvr61 = (int)actionResult["TotalRechargeCountZoneSvr61"];
        float TotalRechargeRmbYuanZoneSvr61 = (float)actionResult["TotalRechargeRmbYuanZoneSvr61"];
        int TotalRechargeCount = (int)actionResult["TotalRechargeCount"];
        float TotalRechargeRmbYuan = (float)actionResult["TotalRechargeRmbYuan"];
        int TotalRechargeCountTarnsIn = (int)actionResult["TotalRechargeCountTarnsIn"];
        float TotalRechargeRmbYuanTransIn = (float)actionResult["TotalRechargeRmbYuanTransIn"];
        int AvailableCount = (int)actionResult["AvailableCount"];
        float AvailableRmbYuan = (float)actionResult["AvailableRmbYuan"];
        show_str += "账号总累计充值" + TotalRechargeCount + "次，共" + TotalRechargeRmbYuan + "元\r\n";
        ActionResult[] rewardList = (ActionResult[])actionResult["RewardList"];


        List<ActionResult> list = new List<ActionResult>();
        list.AddRange(rewardList);
        // Sorting by RewardMailId fixes the loop order, which decides how far activeId advances
        // below.
        list = list.OrderBy(a => (int)a["RewardMailId"]).ToList();

        FuliLayer Layer = GetFuliLayer();
        if (Layer != null)
        {
            // activeId starts at 4, and each row whose ID is not above it moves it to ID+1. Claims
            // 4 then 5 give 6, while a lone claim of 6 leaves it at 4. The result is passed to
            // UpdateTotalRecharge.
            int activeId = 4;
            foreach (ActionResult row in list)
            {
                int rewardRoleId = (int)row["RewardRoleId"];
                int rechargeActivityId = (int)row["RechargeActivityId"];//奖励领取ID
                int rewardMailId = (int)row["RewardMailId"];
                DateTime rewardDatetime = (DateTime)row["RewardDatetime"];
                show_str += "已领取过的一个总积累充值奖励,RoleId:" + rewardRoleId + ",\t活动ID:" + rechargeActivityId + ",\t邮件ID:" + rewardMailId + ",\t领取时间:" + rewardDatetime + "\r\n";
                if (rechargeActivityId - activeId <= 0)
                {
                    activeId = rechargeActivityId + 1;
                }
            }

            Layer.UpdateTotalRecharge(activeId, TotalRechargeRmbYuanZoneSvrRole, TotalRechargeCountZoneSvrRole, TotalRechargeRmbYuanZoneSvr, TotalRechargeCountZoneSvr, TotalRechargeRmbYuanZoneSvr61, TotalRechargeCountZoneSvr61, TotalRechargeRmbYuan, TotalRechargeCount,TotalRechargeRmbYuanTransIn, TotalRechargeCountTarnsIn,AvailableRmbYuan, AvailableCount);
        }
        Debug.Log(show_str);
    }

    /// <summary>
    /// 领取累积充值成功
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnConfirmTotalRechargeReward(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnConfirmTotalRechargeReward err");
            return;
        }
        GameBase.Msg("总积累充值活动奖励已领取成功，请查看邮件", "Claimed successfully. Please check your mail");

        // After the claim, the total info is requested again so the panel data is fetched fresh.
        RechargeEnc.GetTotalRechargeAwardInfo();
    }


    /// <summary>
    /// 请求充值信息
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnGetRechargeInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetRechargeInfo err");
            return;
        }
        // DateEnd arrives as a long in DateTime binary form and is rebuilt with FromBinary.
        DateTime dateEnd = DateTime.FromBinary((long)actionResult["DateEnd"]);   // 活动结束时间
        uint totalPayMoney = (uint)actionResult["TotalPayMoney"];    // 当前阶段至今充值总金额
        int payMoneyNum = (int)actionResult["PayMoneyNum"];     // 已领取奖励总次数
        List<RechargeInfo> info = new List<RechargeInfo>();
        ActionResult[] rewardList = (ActionResult[])actionResult["RewardList"];
        for (int i = 0; i < rewardList.Length; i++)
        {
            RechargeInfo rechargeInfo = new RechargeInfo();
            // Each reward row keeps only its ID and its IsReward byte as type, in the server's
            // list order.
            rechargeInfo.id = (short)rewardList[i]["Id"];
            rechargeInfo.type = (byte)rewardList[i]["IsReward"];
            info.Add(rechargeInfo);
        }

        // The list is built even when the panel is closed, but it is only passed on when
        // GetFuliLayer finds the panel.
        var fuLayer = GetFuliLayer();
        if (fuLayer != null)
        {
            fuLayer.UpdatePanel(info, dateEnd, totalPayMoney, payMoneyNum);
        }
    }

    /// <summary>
    /// 请求领取充值奖励
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnGetRechargeReward(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetRechargeReward err");
            return;
        }

        // An empty Description means success: the open welfare panel is told first, and the
        // Schedule layer only when that panel is absent. A non-empty Description is shown as the
        // message.
        string description = (string)actionResult["Description"];
        if (string.IsNullOrEmpty(description))
        {
            var fuLayer = GetFuliLayer();
            if (fuLayer != null)
            {
                fuLayer.GetRechargeReward();
            }
            else
            {
                ScheduleLayer Layer = GameEnvironment.GetInstance.GetSceneLayerController<ScheduleLayer>("Schedule");
                if (Layer != null)
                {
                    Layer.OnGetReward();
                }
            }
        }
        else
        {
            GameBase.Msg(description);
        }
    }
    internal static void OnGetRechargeRank(ActionResult actionResult)
    {

    }

    internal static void OnRechargeTransfer(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnRechargeTransfer err");
            return;
        }

        // The quit action runs only while the Setting layer is open.
        if (GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting") != null)
        {
            SettingLayer.OnQuitAction();
        }
    }

    internal static void OnGetRechargeTransferInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnRechargeTransfer err");
            return;
        }
        var fuLayer = GetFuliLayer();
        if (fuLayer != null)
        {
            ActionResult[] roleList = (ActionResult[])actionResult["RoleList"];
            for(byte i=0;i<3;i++)
            {
                int n = i;
                if (n < roleList.Length)
                {
                    uint RoleId = (uint)roleList[n]["RoleId"];
                    string RoleName = (string)roleList[n]["RoleName"];
                    double PayMoney = (double)roleList[n]["PayMoney"];
                    int direcXs = (int)Math.Floor(PayMoney / 2);
                    int transXs = (int)Math.Floor((PayMoney - direcXs) * 750);
                }
            }
        }
    }

    internal static void OnGetOldRechargeTransfer(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetOldRechargeTransfer err");
            return;
        }
        GameBase.Msg("领取成功", "Claimed successfully");
    }

    internal static void OnGetRechargeMoney(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnRechargeTransfer err");
            return;
        }
        double PayMoney = (double)actionResult["PayMoney"];
        double OpenBetaPayMoney = (double)actionResult["OpenBetaPayMoney"];
        // RoleName comes from the local role, not from the reply.
        string RoleName = Global.GetInstance.Fairyland.RoleName;
        double TotalPayMoney = PayMoney + OpenBetaPayMoney;
        // Both figures come from the combined paid amount. Half of it, floored, is returned at 10
        // per unit, and the remainder at 750 per unit. For PayMoney 10 and OpenBetaPayMoney 3, the
        // total 13 gives direcXs 6, returnXs 60 and transXs floor(7 × 750) = 5250.
        int direcXs = (int)Math.Floor(TotalPayMoney / 2);
        uint returnXs = (uint)(direcXs * 10);
        uint transXs = (uint)((int)Math.Floor((TotalPayMoney - direcXs) * 750));
        var settingLayer = GameEnvironment.GetInstance.GetSceneLayerController<SettingLayer>("Setting");
        if (settingLayer != null)
        {
            settingLayer.OnRechargeTransferButton(RoleName, TotalPayMoney, returnXs, transXs, OpenBetaPayMoney);
        }
    }

    internal static void OnGetCumulativeConsumeInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetCumulativeConsumeInfo err");
            return;
        }
        int totalScore = (int)actionResult["TotalScore"];     
        int reward = (int)actionResult["Reward"];
        reward = reward & 127;
        var TheHighestRewardId = 0;
        for (int n = 0; n < 7; n++)
        {
            if ((((int)1 << n) & reward) == 0)
            {
                TheHighestRewardId = n + 1;
                break;
            }
            if (n == 6)
            {
                TheHighestRewardId = n + 2;
            }
        }
        DateTime beginTime = DateTime.FromBinary((long)actionResult["BeginTime"]);
        DateTime endTime = DateTime.FromBinary((long)actionResult["EndTime"]);
    }

    internal static void OnGetRewardCumulativeConsume(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("OnGetRewardCumulativeConsume err");
            return;
        }

        string description = (string)actionResult["Description"];
        // Same convention as OnGetRechargeReward: an empty Description is success, and the info is
        // requested again only when the welfare panel is open.
        if (string.IsNullOrEmpty(description))
        {
            GameBase.Msg("领取成功", "Claimed successfully");
            var fuLayer = GetFuliLayer();
            if (fuLayer != null)
            {
                RechargeEnc.GetCumulativeConsumeInfo();
            }
        }
        else
        {
            GameBase.Msg(description);
        }
    }


    internal static void OnGetActivityInfo(ActionResult actionResult)
    {
        var fuLayer = GameEnvironment.GetInstance.GetSceneLayerController<FuliLayer>("Fuli");
        if (fuLayer == null)
        {
            // If the welfare scene is not open, it is loaded and its FuliLayer gets the activity
            // list from the load callback; otherwise the open panel gets it directly.
            GameEnvironment.GetInstance.LoadScene("Fuli", cb: (go) =>
            {
                var layer = go.GetComponent<FuliLayer>();
                layer.OnGetActivityList(actionResult);
            });
        }
        else
        {
            fuLayer.OnGetActivityList(actionResult);
        }

    }

    /// <summary>
    /// 兑换礼包码
    /// </summary>
    /// <param name="actionResult"></param>
    internal static void OnExchangeGiftCode(ActionResult actionResult)
    {
        int addXs = (int)actionResult["AddLingStone"];
        int finalXs = (int)actionResult["FinalLingStone"];
        // The reply's final Lingshi count replaces the local value; AddLingStone is used only in
        // the message.
        Global.GetInstance.Fairyland.Lingshi = finalXs;
        GameBase.Msg("礼包码兑换成功，获得灵石" + addXs, "Successfully redeemed gift code and obtained " + addXs + " Spirit Stone");
    }

    internal static void OnGetFindExpInfo(ActionResult actionResult)
    {
        // Find-exp info and success replies reach only an open welfare panel; otherwise they are
        // dropped.
        var fuLayer = GameEnvironment.GetInstance.GetSceneLayerController<FuliLayer>("Fuli");
        if (fuLayer != null)
        {
            fuLayer.OnGetFindExpInfo(actionResult);
        }
    }

    internal static void OnFindExpSuccess(ActionResult actionResult)
    {
        var fuLayer = GameEnvironment.GetInstance.GetSceneLayerController<FuliLayer>("Fuli");
        if (fuLayer != null)
        {
            fuLayer.OnFindExpSuccess(actionResult);
        }
    }

    internal static void OnGetPaoPao(ActionResult obj)
    {
        GameBase.Msg("领取成功", "Claimed successfully");
        // The activity info is requested again first. The reply's Reward and MReward then update
        // the activity degree on the panel, if it is open.
        RechargeEnc.GetActivityInfo();

        int reward = (int)obj["Reward"];
        int mReward = (int)obj["MReward"];
        var fuLayer = GameEnvironment.GetInstance.GetSceneLayerController<FuliLayer>("Fuli");
        if (fuLayer != null)
        {
            fuLayer.UpdateActivityDegree(reward, mReward);
        }
    }   
}
