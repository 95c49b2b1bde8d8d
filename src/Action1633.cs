/*
 * Under id 1633, a uint user id and an agree byte are sent through WriteBinary. The reply yields a
 * type byte, a uint applicant id and three strings, and FriendJyDec.OnJieyiApply becomes the
 * Callback.
 */
using System;
using System.IO;

public class Action1633 : GameAction
{
    public Action1633()
        : base(1633)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnJieyiApply);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Action<BinaryWriter> writerAction = bw =>
        {
            // Get<uint> makes BinaryWriter write 4 bytes for the id, plus 1 byte for Agree, so the
            // request body is 5 bytes.
            bw.Write(actionParam.Get<uint>("UserID"));
            bw.Write(actionParam.Get<byte>("Agree"));
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        // Type is read first, then the applicant id, then the strings in the order ApplyName,
        // OldName, NewName.
        this.actionResult["Type"] = reader.getByte();
        this.actionResult["ApplyID"] = reader.getUInt();
        this.actionResult["ApplyName"] = reader.readString();
        this.actionResult["OldName"] = reader.readString();
        this.actionResult["NewName"] = reader.readString();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
