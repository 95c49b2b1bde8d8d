/*
 * Sends the Ghostdom requests: the sign-up list, detailed info, title or upgrade, a PK against a
 * chosen opponent, and a map transfer. Each method sends an ActionParam through FairylandNet.Send.
 * The PK and transfer calls pass a null reply handler, while the others name a GhostdomDec method.
 */
using Protocol;

/// <summary>
/// 鬼界寻仙
/// </summary>
public class GhostdomEnc
{
    /// <summary>
    /// 获取报名列表
    /// </summary>
    public static void GetSignUpGhostExplore()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetSignUpGhostExplore, GhostdomDec.OnGetSignUpGhostExplore, actionParam, true);
    }
    /// <summary>
    /// 拿鬼界寻仙详细信息
    /// </summary>
    public static void GetGhostExploreDetailInfo()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GhostExploreDetailIno, GhostdomDec.OnGetGhostExploreDetailInfo, actionParam, true);
    }
    /// <summary>
    /// 鬼界寻仙 对手
    /// </summary>
    /// <param name="oppentUserId"></param>
    public static void GetGhostExploreBattlePk(int oppentUserId)
    {
        ActionParam actionParam = new ActionParam();
        // The opponent's id is the only field and is sent as an int under the key OppentUserId.
        actionParam["OppentUserId"] = oppentUserId;
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GhostExploreBattlePk, null, actionParam, true);
    }
    /// <summary>
    /// 鬼界寻仙传送
    /// </summary>
    public static void GetTransferGhostExploreMap()
    {
        ActionParam actionParam = new ActionParam();
        // An empty ActionParam is sent with no reply handler.
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.TransferGhostExploreMap, null, actionParam, true);
    }

    public static void GetGhostExploreGetTitleOrUpgrade()
    {
        ActionParam actionParam = new ActionParam();
        Global.GetInstance.FairylandNet.Send((int)eNetCmd.GetGhostExploreTitleOrUpgrade, GhostdomDec.OnGetGhostExploreGetTitleOrUpgrade, actionParam, true);
    }

}
