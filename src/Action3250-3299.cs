/*
 * Soul-related requests, each registering a SoulDec handler as Callback in its constructor except
 * 3255, and each decoding its reply into a fresh ActionResult that GetResponseData returns.
 * Actions 3250 to 3253 send their integers through writer.writeInt32 with named fields, while 3254
 * and 3255 use WriteBinary. Most replies end in a PropList of item UUIDs with free and limited
 * counts. That list has a one-byte count, so it never holds more than 255 entries.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public class Action3250 : GameAction
{
    private ActionResult actionResult;

    /// <summary>
    /// The value sent comes from the parameter key soulId, so callers must store it under that
    /// exact spelling, while the field goes out named SoulId.
    /// </summary>
    public Action3250() : base(3250) { this.Callback = new Action<ActionResult>(SoulDec.OnGetSynthesizeSoul); }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("SoulId", (int)actionParam.Get<int>("soulId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["HomeCoin"] = reader.getInt();
        actionResult["SoulEnergy"] = reader.getInt();

        // The count is a single byte, so 0 yields an empty PropList array and 255 is the most
        // entries one reply can carry.
        byte PropListCount = reader.getByte();
        ActionResult[] PropList = new ActionResult[PropListCount];
        for (int i = 0; i < PropListCount; i++)
        {
            ActionResult pro = new ActionResult();
		    // Each entry is read between recordBegin and recordEnd; the three reads inside must
		    // stay in this order: the string first, then the two int counts.
		    reader.recordBegin();
            pro["PropUUID"] = reader.readString(); 
            pro["FreePropNum"] = reader.getInt(); 
            pro["LimitPropNum"] = reader.getInt(); 
            reader.recordEnd();
			PropList[i] = pro;
        }
        actionResult["PropList"] = PropList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3251 : GameAction
{
    private ActionResult actionResult;

    public Action3251() : base(3251) { this.Callback = new Action<ActionResult>(SoulDec.OnGetDecomposeSoul); }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("SoulId", (int)actionParam.Get<int>("soulId"));
        // A second named int follows, taken from the parameter key Num.
        writer.writeInt32("Num", (int)actionParam.Get<int>("Num"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // Unlike 3250, this reply starts directly with SoulEnergy and carries no HomeCoin field.
        actionResult["SoulEnergy"] = reader.getInt();

        byte PropListCount = reader.getByte();
        ActionResult[] PropList = new ActionResult[PropListCount];
        for (int i = 0; i < PropListCount; i++)
        {
            ActionResult pro = new ActionResult();
		    reader.recordBegin();
            pro["PropUUID"] = reader.readString(); 
            pro["FreePropNum"] = reader.getInt(); 
            pro["LimitPropNum"] = reader.getInt(); 
            reader.recordEnd();
			PropList[i] = pro;
        }
        actionResult["PropList"] = PropList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3252 : GameAction
{
    private ActionResult actionResult;

    public Action3252() : base(3252) {this.Callback = new Action<ActionResult>(SoulDec.OnGetMountSoul);  }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("SoulId", (int)actionParam.Get<int>("soulId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // GridId is a single byte and comes before the int SoulId; the reply in 3253 starts with
        // the same GridId byte but has no SoulId.
        actionResult["GridId"] = reader.getByte();
        actionResult["SoulId"] = reader.getInt();

        byte PropListCount = reader.getByte();
        ActionResult[] PropList = new ActionResult[PropListCount];
        for (int i = 0; i < PropListCount; i++)
        {
            ActionResult pro = new ActionResult();
		    reader.recordBegin();
            pro["PropUUID"] = reader.readString(); 
            pro["FreePropNum"] = reader.getInt(); 
            pro["LimitPropNum"] = reader.getInt(); 
            reader.recordEnd();
			PropList[i] = pro;
        }
        actionResult["PropList"] = PropList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3253 : GameAction
{
    private ActionResult actionResult;

    public Action3253() : base(3253) { this.Callback = new Action<ActionResult>(SoulDec.OnGetUnMountSoul); }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("SoulId", (int)actionParam.Get<int>("soulId"));
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // This reply carries only GridId and the prop list.
        actionResult["GridId"] = reader.getByte();

        byte PropListCount = reader.getByte();
        ActionResult[] PropList = new ActionResult[PropListCount];
        for (int i = 0; i < PropListCount; i++)
        {
            ActionResult pro = new ActionResult();
		    reader.recordBegin();
            pro["PropUUID"] = reader.readString(); 
            pro["FreePropNum"] = reader.getInt(); 
            pro["LimitPropNum"] = reader.getInt(); 
            reader.recordEnd();
			PropList[i] = pro;
        }
        actionResult["PropList"] = PropList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3254 : GameAction
{
    private ActionResult actionResult;

    public Action3254() : base(3254) { this.Callback = new Action<ActionResult>(SoulDec.OnGetFlyUpInfo); }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        // The lambda writes nothing, so the request body is empty.
        WriteBinary(writer, bw =>
        {
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["MeritsUpLv"] = reader.getInt();
        actionResult["MeritsUpExp"] = reader.getInt();
        actionResult["SoulAttributeValue"] = reader.getInt();

        // Each SoulAttributeList entry pairs a one-byte GridId with an int SoulAttributeId, read
        // in that order.
        byte SoulAttributeListCount = reader.getByte();
        ActionResult[] SoulAttributeList = new ActionResult[SoulAttributeListCount];
        for (int i = 0; i < SoulAttributeListCount; i++)
        {
            ActionResult Soul = new ActionResult();
		    reader.recordBegin();
            Soul["GridId"] = reader.getByte(); ;
            Soul["SoulAttributeId"] = reader.getInt(); 
            reader.recordEnd();
			SoulAttributeList[i] = Soul;
        }
        actionResult["SoulAttributeList"] = SoulAttributeList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}

public class Action3255 : GameAction
{
    private ActionResult actionResult;

    public Action3255() : base(3255) { }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            // This byte is the whole request body; the reply likewise starts with a byte, stored
            // under add.
            bw.Write(actionParam.Get<byte>("add"));
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        actionResult["add"] = reader.getByte();
        byte PropListCount = reader.getByte();
        ActionResult[] PropList = new ActionResult[PropListCount];
        // These entries are read without recordBegin and recordEnd, unlike the other PropList
        // loops here, and each is filled in place in the array.
        for (int i = 0; i < PropListCount; i++)
        {
            PropList[i] = new ActionResult();
            PropList[i]["PropUUID"] = reader.readString();
            PropList[i]["FreePropNum"] = reader.getInt();
            PropList[i]["LimitPropNum"] = reader.getInt();
        }
        actionResult["PropList"] = PropList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
