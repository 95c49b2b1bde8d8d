/*
 * Requests one ranking list; the byte rankType selects it and RankDec.OnGetRankList receives the
 * reply.
 */
using UnityEngine;

//排行榜发送包
internal class RankEnc
{
    //获取排行榜
    internal static void GetRankList(byte rankType)
    {
        ActionParam param = new ActionParam();
        param["rankType"] = rankType;

        Global.GetInstance.FairylandNet.Send(
                    (int)MainCmd.CS_CMD_RANKLIST,
                    RankDec.OnGetRankList,
                    param);
    }
}
