/*
 * Turns a ranking reply into RankInfo rows and hands them, with the rank type, to the open
 * RankLayer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 江湖上会的所有前端响应
/// </summary>
public class RankDec
{
    /// <summary>
    /// 请求江湖上会数据
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetRankList(ActionResult actionResult)
    {
        byte cur_type = (byte)actionResult["RankType"];
        ActionResult[] data = (ActionResult[])actionResult["RankList"];

        List<RankInfo> rankList = new List<RankInfo>();
        for (int i = 0; i < data.Length; i++)
        {
            // Rank numbers come from list position, so the first row the server sends is rank 1.
            rankList.Add(new RankInfo(i + 1, (string)data[i]["Name1"], (string)data[i]["Name2"], (int)data[i]["Data1"], (int)data[i]["Data2"], (int)data[i]["RoleId"]));
        }

        RankLayer Layer = GameEnvironment.GetInstance.GetSceneLayerController<RankLayer>("Rank");
        if (Layer)
        {
            Layer.InitRankList(cur_type,rankList);
        }
    }
}
