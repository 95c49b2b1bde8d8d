/*
 * Encodes and decodes item, bag and exchange requests, each in a GameAction subclass that writes
 * parameters in SendParameter, fills a fresh ActionResult in DecodePackage and returns it from
 * GetResponseData. Fields are read in a fixed order. List replies read a count first and then one
 * record per element, bracketed by recordBegin and recordEnd. Action1207 alone sets a Callback, to
 * HomeLogicDec.OnExchange.
 */
using System;
using System.IO;

public class Action1203 : GameAction
{
	public Action1203() : base(0x4b3)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		this.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The whole itemUUIDList value arrives from actionParam as a single string and is
			// written as one length-prefixed BinaryWriter string.
			bw.Write(actionParam.Get<string>("itemUUIDList"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ItemUUID"] = reader.readString();
			actionResult["ItemID"] = reader.getInt();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
			// ItemType, Currency and Quality are read as single bytes here, while the land pick
			// replies in HomeAction read the same keys as ints, so the stored value types differ
			// between the two.
			actionResult["ItemType"] = reader.getByte();
			actionResult["Currency"] = reader.getByte();
			actionResult["MoneyNumber"] = reader.getInt();
			actionResult["Quality"] = reader.getByte();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["Children_1"] = array;
		// BagItemNum is a short read after the last element, so the list must be consumed first.
		this.actionResult["BagItemNum"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1204 : GameAction
{
	public Action1204() : base(0x4b4)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Sends the item UUID and a quantity as named fields. The reply returns HomeCoin, BagType,
		// the UUID and the item's two counts.
		writer.writeString("ItemUUID", actionParam.Get<string>("itemUUID"));
		writer.writeInt32("Num", actionParam.Get<int>("num"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeCoin"] = reader.getInt();
		this.actionResult["BagType"] = reader.getInt();
		this.actionResult["ItemUUID"] = reader.readString();
		this.actionResult["FreePropNum"] = reader.getInt();
		this.actionResult["LimitPropNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1205 : GameAction
{
	public Action1205() : base(0x4b5)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Only the bag type is sent; the reply holds two ints, HomeCoin then BagType.
		writer.writeInt32("BagType", actionParam.Get<int>("bagType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeCoin"] = reader.getInt();
		this.actionResult["BagType"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1206 : GameAction
{
	public Action1206() : base(0x4b6)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// A count of zero gives an empty ExchangeInfoItemList. Each entry is four ints read inside
		// one record.
		int count = reader.getInt();
		ActionResult[] array = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ExchangeID"] = reader.getInt();
			actionResult["ExchangeType"] = reader.getInt();
			actionResult["ExchangeNumber"] = reader.getInt();
			actionResult["ConsumeNumer"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["ExchangeInfoItemList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}

public class Action1207 : GameAction
{

	public Action1207() : base(0x4b7)
	{
		// OnExchange receives the result holding the HomeCoin and XianStone ints read in
		// DecodePackage.
		this.Callback = new System.Action<ActionResult>(HomeLogicDec.OnExchange);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ExchangeID", actionParam.Get<int>("exchangeID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["HomeCoin"] = reader.getInt();
		this.actionResult["XianStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}

	private ActionResult actionResult;
}
