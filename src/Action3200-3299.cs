/*
 * Three requests, each sending an empty WriteBinary body and decoding into a fresh ActionResult
 * that GetResponseData returns. 3201 and 3202 read the same SignInfo and SerialDays prefix; 3202
 * then adds a reward list and a run of totals, and 3203 returns an empty result.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class Action3201 : GameAction
{
    private ActionResult actionResult;

    public Action3201() : base(3201) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
        });
    }
    /// <summary>
    /// Reads an int and then a single byte; SignInfo and SerialDays must be read in this order, or
    /// every later value shifts.
    /// </summary>
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["SignInfo"] = reader.getInt();
        actionResult["SerialDays"] = reader.getByte();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3202 : GameAction
{
    private ActionResult actionResult;

    public Action3202() : base(3202) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["SignInfo"] = reader.getInt();
        actionResult["SerialDays"] = reader.getByte();
        // The entry count is an int here, and RewardList is stored as a List<ActionResult> rather
        // than an array, so code reading this key must expect a list; a count of zero gives an
        // empty list.
        int Length = reader.getInt();
        List<ActionResult> list = new List<ActionResult>();
        for (int i = 0; i < Length; i++)
        {
            ActionResult re = new ActionResult();
            re["ItemUUID"] = reader.readString();
            re["FreePropNum"] = reader.getInt();
            re["LimitPropNum"] = reader.getInt();
            list.Add(re);
        }
        actionResult["RewardList"] = list;
        // These fixed fields come straight after the last reward entry; ActivityDegree alone is
        // read with getShort among the int reads, so its width must match the reply.
        actionResult["Money"] = reader.getInt();
        actionResult["Lingshi"] = reader.getInt();
        actionResult["Exp"] = reader.getInt();
        actionResult["PetExp"] = reader.getInt();
        actionResult["ActivityDegree"] = reader.getShort();
        actionResult["MeritsUpExp"] = reader.getInt();
        actionResult["TrainingID"] = reader.getInt();
        actionResult["TrainingExp"] = reader.getInt();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3203 : GameAction
{
    private ActionResult actionResult;

    public Action3203() : base(3203) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
