/*
 * Sends action 1567 with no parameters and decodes added exp, current exp, a level byte, an id and
 * a ushort count for SkillDec.UseExpBook.
 */
using UnityEngine;

public class Action1567 : GameAction
{
    ActionResult actionResult;
    public Action1567()
        : base(1567)
    {
        Callback = SkillDec.UseExpBook;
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
        // ID and Num follow Lv here, while the 1568 reply has only a byte Num after the same first
        // three fields.
        actionResult["ID"] = reader.getInt();
        actionResult["Num"] = reader.getUShort();
    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }

}
