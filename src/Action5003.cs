/*
 * Decodes world chat 5003 into a ContentList array of records, each with a message, role id, name,
 * a time string and a type, and hands the result to ChatDec.OnReceiveWorldMessage.
 */
using System;
using UnityEngine;

public class Action5003 : GameAction
{
	private ActionResult actionResult;

	public Action5003() : base(5003)
	{
		this.Callback = ChatDec.OnReceiveWorldMessage;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// An int count precedes the records; zero yields an empty list.
		var count = reader.getInt();
		var list = new ActionResult[count];
		for (var i = 0; i < count; i++)
		{
			var item = new ActionResult();
			// The time field is read as a string here, not a number, between the name and the
			// type.
			reader.recordBegin();
			item["Message"] = reader.readString();
			item["RoleID"] = reader.getInt();
			item["Name"] = reader.readString();
			item["time"] = reader.readString();
			item["Type"] = reader.getByte();
			reader.recordEnd();
			list[i] = item;
		}
		actionResult["ContentList"] = list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
