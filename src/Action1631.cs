/*
 * Sends id 1631 through WriteBinary with a user id int and a mark string. When the reply is
 * decoded, it shows a fixed success message that has an English variant.
 */
using System;
using System.IO;

public class Action1631 : GameAction
{
    public Action1631()
        : base(1631)
    {
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Action<BinaryWriter> writerAction = bw =>
        {
            // BinaryWriter writes the int as 4 little-endian bytes, then the string as a
            // 7-bit-encoded length prefix followed by its UTF-8 bytes.
            bw.Write(actionParam.Get<int>("UserID"));
            bw.Write(actionParam.Get<string>("Mark"));
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        GameBase.Msg("修改备注成功", "Successfully modified the remarks", true);
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
