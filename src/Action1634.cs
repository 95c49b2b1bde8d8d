/*
 * Sends the same 5-byte uint-plus-byte body as id 1633, but under id 1634, and reads only the uint
 * applicant id back. FriendJyDec.OnDengjiApply replaces any Callback set earlier.
 */
using System;
using System.IO;

public class Action1634 : GameAction
{
    public Action1634()
        : base(1634)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnDengjiApply);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Action<BinaryWriter> writerAction = bw =>
        {
            // The order is fixed: the 4-byte id goes before the 1-byte Agree flag.
            bw.Write(actionParam.Get<uint>("UserID"));
            bw.Write(actionParam.Get<byte>("Agree"));
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["ApplyID"] = reader.getUInt();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
