/*
 * Decodes broadcast 5000 into a MsgList array of records, each holding a message, sender id, name,
 * icon and type, and hands the result to ChatDec.OnReceiveBroadMessage.
 */
using System;
using UnityEngine;

public class Action5000 : GameAction
{
	private ActionResult actionResult;

	public Action5000() : base(5000)
	{
		this.Callback = ChatDec.OnReceiveBroadMessage;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// An int count precedes the records; zero yields an empty array and a negative value makes
		// the allocation throw.
		var count = reader.getInt();
		var list = new ActionResult[count];
		for (var i = 0; i < count; i++)
		{
			var item = new ActionResult();
			// Each record's five reads sit between recordBegin and recordEnd and must stay in this
			// order.
			reader.recordBegin();
			item["Message"] = reader.readString();
			item["UserID"] = reader.getInt();
			item["Name"] = reader.readString();
			item["Icon"] = reader.getUShort();
			item["Type"] = reader.getByte();
			reader.recordEnd();
			list[i] = item;
		}
		actionResult["MsgList"] = list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
