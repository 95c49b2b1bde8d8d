/*
 * Builds and sends skill requests. Each static method fills an ActionParam with named fields, then
 * passes an action number, a SkillDec reply handler and the parameters to FairylandNet.Send. No
 * method reads or waits for a reply itself; results arrive only through the handler named in each
 * call. Some action numbers are shared: 1559 carries both multi-step practice upgrades, and 1571
 * carries both plan activation and unlocking, told apart only by the field values.
 */
using System;
using System.Collections.Generic;


public class SkillEnc
{
    /// <summary>
    /// 【1551】 
    /// </summary>
    public static void GetSkillList()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(1551, SkillDec.OnGetSkillList, dicAdd);
    }

    /// <summary>
    /// 【1553】一键升阶
    /// </summary>
    public static void GetInnerUp(int xinfaId, bool isOneClick = false)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["XinfaId"] = (int)xinfaId;
        // The cast has no effect on a bool. IsOneClick is false unless the caller asks otherwise.
        dicAdd["IsOneClick"] = (bool)isOneClick;

        Global.GetInstance.FairylandNet.Send(1553, SkillDec.OnGetInnerUp, dicAdd);
    }

    /// <summary>
    /// 【1554】元气设置
    /// </summary>
    public static void InnerTransfer()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(1554, SkillDec.OnInnerTransfer, dicAdd);
    }

    /// <summary>
    /// 【1555】 等级升阶
    /// </summary>
    public static void GetSectUp(int zhaoshiId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["ZhaoshiId"] = (int)zhaoshiId;

        Global.GetInstance.FairylandNet.Send(1555, SkillDec.OnGetSectUp, dicAdd);
    }

    /// <summary>
    /// 【1558】技艺
    /// </summary>
    public static void GetPracticeUp()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(1558, SkillDec.OnGetPracticeUp, dicAdd);
    }

    /// <summary>
    /// 技艺升5阶
    /// </summary>
    public static void GetFivePracticeUp()
    {
        ActionParam dicAdd = new ActionParam();

        // Action 1559 takes its step count in Num as a byte. This method and GetTwentyPracticeUp
        // differ only in 5 versus 20. Both route the reply to OnGetPracticeUp, the same handler as
        // the single-step 1558 request.
        dicAdd["Num"] = (byte)5;
        Global.GetInstance.FairylandNet.Send(1559, SkillDec.OnGetPracticeUp, dicAdd);
    }

    /// <summary>
    /// 技艺升20阶
    /// </summary>
    public static void GetTwentyPracticeUp()
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["Num"] = (byte)20;
        Global.GetInstance.FairylandNet.Send(1559, SkillDec.OnGetPracticeUp, dicAdd);
    }


    /// <summary>
    /// 【1572】 打破技艺瓶颈
    /// </summary>
    public static void BreakPractice(byte type)
    {
        ActionParam dicAdd = new ActionParam();

        // The byte is forwarded unchanged under Type.
        dicAdd["Type"] = type;


        Global.GetInstance.FairylandNet.Send(1572, SkillDec.OnBreakPractice, dicAdd);
    }

    /// <summary>
    /// 【1560】技艺设置
    /// </summary>
    public static void GetSetMainPractice(int trainingId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["TrainingId"] = (int)trainingId;

        Global.GetInstance.FairylandNet.Send(1560, SkillDec.OnGetSetMainPractice, dicAdd);
    }

    /// <summary>
    /// 【1574】开启1.5倍产出BUFF
    /// </summary>
    /// <param name="isDown">暂时无用 默认开启1.5倍产出BUFF</param>
    public static void SetSpeedDown(string uuid, bool isDown)
    {
        ActionParam dicAdd = new ActionParam();
        dicAdd["uuid"] = uuid;
        dicAdd["SpeedDown"] = isDown;

        Global.GetInstance.FairylandNet.Send(1574, SkillDec.OnSetSpeedDown, dicAdd);
    }

    /// <summary>
    /// 【1561】辅助技能
    /// </summary>
    public static void GetAuxiliaryUp(int skillId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["SkillId"] = (int)skillId;

        Global.GetInstance.FairylandNet.Send(1561, SkillDec.OnGetAuxiliaryUp, dicAdd);
    }

    /// <summary>
    /// 【1562】打造技能
    /// </summary>
    public static void GetMakeRune(byte num)
    {
        ActionParam dicAdd = new ActionParam();

        // The value is already a byte, so the cast changes nothing. The key here is lower-case
        // num, unlike the Num sent with 1559.
        dicAdd["num"] = (byte)num;

        Global.GetInstance.FairylandNet.Send(1562, SkillDec.OnGetMakeRune, dicAdd);
    }

    /// <summary>
    /// 【1569】技能方案列表
    /// </summary>
    public static void GetSkillPlan()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(1569, SkillDec.OnGetSkillPlan, dicAdd);
    }

    /// <summary>
    /// 【1571】 激活方案
    /// </summary>
    public static void AvtivePlan(Byte nowPlanIndex)
    {
        ActionParam dicAdd = new ActionParam();
        // The plan index is passed as given. UnlockPlan sends the value 255 in this same field on
        // the same action 1571, so an index of 255 here would reach the server in the same form as
        // an unlock.
        dicAdd["planIndex"] = nowPlanIndex;

        Global.GetInstance.FairylandNet.Send(1571, SkillDec.OnActiveSkillPlan, dicAdd);
    }

    /// <summary>
    /// 【1571】 解锁方案
    /// </summary>
    public static void UnlockPlan()
    {
        ActionParam dicAdd = new ActionParam();
        // The fixed value 255 is what sets this 1571 request apart from AvtivePlan's, which sends
        // a real plan index. Its reply goes to OnUnlockSkillPlan rather than OnActiveSkillPlan.
        dicAdd["planIndex"] = (byte)255;

        Global.GetInstance.FairylandNet.Send(1571, SkillDec.OnUnlockSkillPlan, dicAdd);
    }

    /// <summary>
    /// 【1570】技能方案保存
    /// </summary>
    public static void SaveSkillPlan(List<List<int>> planList)
    {
        ActionParam dicAdd = new ActionParam();
        dicAdd["SkillPlanLIst"] = planList;

        Global.GetInstance.FairylandNet.Send(1570, SkillDec.OnSaveSkillPlan, dicAdd);
    }
}
