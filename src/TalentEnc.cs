/*
 * Sends talent requests, each with a TalentDec handler. Action 3071 lists talents, and 3073
 * switches. Action 3072 carries three meanings chosen by an offset on the talent id: the plain id
 * learns, id plus 10 resets, and id plus 20 replaces. Each meaning has its own handler.
 */
using UnityEngine;

public static class TalentEnc
{
    /// <summary>
    /// 【3071】 获取天赋列表
    /// </summary>
    public static void GetList()
    {
        Global.GetInstance.FairylandNet.Send(3071, TalentDec.OnGetList, new ActionParam());
    }

    /// <summary>
    /// 【3072】 学习/激活天赋
    /// </summary>
    public static void Learn(byte byteTalentId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["TalentId"] = byteTalentId;
        Global.GetInstance.FairylandNet.Send(3072, TalentDec.OnLearn, dicAdd);
    }

    /// <summary>
    /// 【3073】 切换天赋
    /// </summary>
    public static void Switch(byte byteTalentId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["TalentId"] = byteTalentId;
        Global.GetInstance.FairylandNet.Send(3073, TalentDec.OnSwitch, dicAdd);
    }

    /// <summary>
    ///  【3072】洗点
    /// </summary>
    public static void Reset(byte byteTalentId)
    {
        ActionParam dicAdd = new ActionParam();

        // Adds 10 to select the reset form of 3072; for example, talent 3 is sent as 13.
        dicAdd["TalentId"] = (byte)(byteTalentId + 10);
        Global.GetInstance.FairylandNet.Send(3072, TalentDec.OnReset, dicAdd);
    }

    /// <summary>
    /// 【3072】换天赋
    /// </summary>
    public static void Replace(byte byteTalentId)
    {
        ActionParam dicAdd = new ActionParam();

        // Adds 20 to select the replace form; for example, talent 3 is sent as 23. Ids from 0 to 9
        // therefore keep the three forms of 3072 in separate ranges: 0–9, 10–19 and 20–29.
        dicAdd["TalentId"] = (byte)(byteTalentId + 20);
        Global.GetInstance.FairylandNet.Send(3072, TalentDec.OnReplace, dicAdd);
    }

}
