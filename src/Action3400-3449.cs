/*
 * Three requests over entries keyed by a UUId string. 3400 sends an empty body and decodes every
 * entry with its type, item id, base price, multiplier, time string, bidding flag and max price.
 * 3401 and 3402 both send a Uuid and a ushort Mult. They decode the same layout: one updated entry
 * plus a Money int.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public class Action3400 : GameAction
{
    private ActionResult actionResult;
    public Action3400() : base(3400) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        // The entry count is an int; a count of zero leaves InfoList as an empty array.
        int length = reader.getInt();
        ActionResult[] itemList = new ActionResult[length];
        for (int i = 0; i < length; i++)
        {
            itemList[i] = new ActionResult();
            itemList[i]["UUId"] = reader.readString();
            itemList[i]["Type"] = reader.getByte();
            // Itemid and NowMult use getUShort and both prices use getUInt, unlike the signed
            // reads elsewhere; the eight reads per entry must keep this order to match the reply.
            itemList[i]["Itemid"] = reader.getUShort();
            itemList[i]["BasePrice"] = reader.getUInt();
            itemList[i]["NowMult"] = reader.getUShort();
            itemList[i]["Time"] = reader.readString();
            itemList[i]["IsBiding"] = reader.getByte();
            itemList[i]["MaxPrice"] = reader.getUInt();
        }
        actionResult["InfoList"] = itemList;
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3401 : GameAction
{
    private ActionResult actionResult;
    public Action3401() : base(3401) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<string>("Uuid"));
            bw.Write(actionParam.Get<ushort>("Mult"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // The reply restates the entry's UUId and NowMult, then a Money int, then IsBiding and
        // MaxPrice with the same widths as in 3400.
        actionResult["UUId"] = reader.readString();
        actionResult["NowMult"] = reader.getUShort();
        actionResult["Money"] = reader.getInt();
        actionResult["IsBiding"] = reader.getByte();
        actionResult["MaxPrice"] = reader.getUInt();
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3402 : GameAction
{
    private ActionResult actionResult;
    public Action3402() : base(3402) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            bw.Write(actionParam.Get<string>("Uuid"));
            bw.Write(actionParam.Get<ushort>("Mult"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["UUId"] = reader.readString();
        actionResult["NowMult"] = reader.getUShort();
        actionResult["Money"] = reader.getInt();
        actionResult["IsBiding"] = reader.getByte();
        actionResult["MaxPrice"] = reader.getUInt();
    }
    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
