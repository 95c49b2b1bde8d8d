/*
 * Sends the two title requests, each with its TitleDec handler: 1030 wears the title whose short
 * id goes under titleId, and 1031 fetches title information.
 */
using UnityEngine;


public class TitleEnc
{
    /// <summary>
    /// 【1030】穿戴称号
    /// </summary>
    public static void GetSetTitle(short titleId)
    {
        ActionParam dicAdd = new ActionParam();
        dicAdd["titleId"] = titleId;

        Global.GetInstance.FairylandNet.Send(1030, TitleDec.OnGetSetTitle, dicAdd);

    }


    /// <summary>
    /// 【1031】获取称号信息
    /// </summary>
    public static void GetTitleInfo()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(1031, TitleDec.OnGetTitleInfo, dicAdd);
    }
}
