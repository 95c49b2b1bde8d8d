/*
 * Sends action 1568 with no parameters and decodes added exp, current exp, a level byte and a byte
 * count for SkillDec.UseGongDe.
 */
using UnityEngine;

public class Action1568 : GameAction
{
    ActionResult actionResult;
    public Action1568()
        : base(1568)
    {
        Callback = SkillDec.UseGongDe;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {

    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["AddExp"] = reader.getInt();
        actionResult["CurExp"] = reader.getInt();
        actionResult["Lv"] = reader.getByte();
        // Num is a single byte here, unlike the unsigned short in the 1567 reply.
        actionResult["Num"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }

}
