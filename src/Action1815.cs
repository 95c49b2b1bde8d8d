/*
 * Sends an int activityId through WriteBinary under id 1815. Only the reader's Description text is
 * stored in the result; no body fields are read.
 */
using System;
using System.IO;

public class Action1815 : GameAction
{
    public Action1815()
        : base(1815)
    {
        // Plain assignment makes RechargeDec.OnGetRechargeReward the Callback, discarding any
        // value the base constructor set.
        base.Callback = new System.Action<ActionResult>(RechargeDec.OnGetRechargeReward);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Action<BinaryWriter> writerAction = bw =>
        {
            bw.Write(actionParam.Get<int>("activityId"));
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["Description"] = reader.Description;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
