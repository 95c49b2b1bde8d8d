/*
 * Sends one activityType byte through WriteBinary under id 1814. It decodes an end date as a long,
 * a uint total, an int count and a byte-counted list of reward entries.
 * RechargeDec.OnGetRechargeInfo replaces any earlier Callback.
 */
using System;
using System.IO;

public class Action1814 : GameAction
{
    public Action1814()
        : base(1814)
    {
        base.Callback = new System.Action<ActionResult>(RechargeDec.OnGetRechargeInfo);
    }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        Action<BinaryWriter> writerAction = bw =>
        {
            // Get<byte> makes BinaryWriter emit exactly one byte, so the request body is one byte
            // long.
            bw.Write(actionParam.Get<byte>("activityType"));
        };
        base.WriteBinary(writer, writerAction);
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        this.actionResult["DateEnd"] = reader.getLong();
        this.actionResult["TotalPayMoney"] = reader.getUInt();
        this.actionResult["PayMoneyNum"] = reader.getInt();
        // The list length is a single byte read, cast to int. For example, a byte of 3 means three
        // Id/IsReward pairs follow.
        int i = (int)reader.getByte();
        ActionResult[] tmpActionResuldArray = new ActionResult[i];
        for (int iCymbal = 0; iCymbal < i; ++iCymbal)
        {
            ActionResult tmpActionResult = new ActionResult();
            reader.recordBegin();
            // Id is read as a short, and IsReward is kept as the raw byte value.
            tmpActionResult["Id"] = reader.getShort();
            tmpActionResult["IsReward"] = reader.getByte();
            reader.recordEnd();
            tmpActionResuldArray[iCymbal] = tmpActionResult;
        }
        this.actionResult["RewardList"] = tmpActionResuldArray;
    }
    ActionResult actionResult;
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
