/*
 * Sends a UUID, an item id, a type byte and a count as named fields for action 2602. From the
 * reply it decodes the type byte, a four-byte Life value, an ItemUUID string and two four-byte
 * counters, in that order.
 */
using System;

public class Action2602 : GameAction
{
	private ActionResult actionResult;

	public Action2602()
		: base(2602)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		writer.writeInt32("ItemId", actionParam.Get<int>("itemId"));
		writer.writeByte("Type", actionParam.Get<byte>("type"));
		writer.writeInt32("Num", actionParam.Get<int>("num"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Type"] = reader.getByte();
		actionResult["Life"] = reader.getInt();
		actionResult["ItemUUID"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
