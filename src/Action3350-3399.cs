/*
 * Two requests built from the same three parameter bytes: equipType, attriType and targetType.
 * 3350 also appends a password string and receives a full result with the attribute change and
 * item counts. 3351 leaves out the password and receives only newValue.
 */
using System.Net.Sockets;
using UnityEngine;

public class Action3350 : GameAction
{
    private ActionResult actionResult;

    public Action3350() : base(3350) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<byte>("equipType")); //部件类型
            bw.Write(actionParam.Get<byte>("attriType")); //部件提升属性类型
            bw.Write(actionParam.Get<byte>("targetType")); //部件提升类型 普通 高等 至尊

            bw.Write(actionParam.Get<string>("password")); //二级密码
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // The reply order is fixed: three bytes, one short for newValue, then three ints; reading
        // them in any other order misaligns every later field.
        actionResult["euqipType"] = reader.getByte();
        actionResult["oldAtrribute"] = reader.getByte();
        actionResult["newAtrribute"] = reader.getByte();
        actionResult["newValue"] = reader.getShort();
        actionResult["ItemID"] = reader.getInt();
        actionResult["FreePropNum"] = reader.getInt();
        actionResult["LimitPropNum"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3351 : GameAction
{
    private ActionResult actionResult;

    public Action3351() : base(3351) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<byte>("equipType")); //部件类型
            bw.Write(actionParam.Get<byte>("attriType")); //部件提升属性类型
            bw.Write(actionParam.Get<byte>("targetType")); //部件提升类型 普通 高等 至尊
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // This reply is only the short newValue, with no item or count fields.
        actionResult["newValue"] = reader.getShort();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
