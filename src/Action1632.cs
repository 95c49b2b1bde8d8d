/*
 * Sends a type byte and a title string through WriteBinary under id 1632 and reads the type byte
 * back. FriendJyDec.OnSetJieyiTitle is registered as Callback, replacing any earlier one.
 */
using System;
using System.IO;

public class Action1632 : GameAction
{
    public Action1632()
        : base(1632)
    {
        base.Callback = new System.Action<ActionResult>(FriendJyDec.OnSetJieyiTitle);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Action<BinaryWriter> writerAction = bw =>
        {
            // The byte goes out first as one raw byte, then the length-prefixed string. For
            // example, a six-character ASCII title costs 1 + 1 + 6 = 8 bytes.
            bw.Write(actionParam.Get<byte>("Type"));
            bw.Write(actionParam.Get<string>("Title"));
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["Type"] = reader.getByte();
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
