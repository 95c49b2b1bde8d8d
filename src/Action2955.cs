/*
 * Sends nothing under action 2955, with GangDec.OnFactionInfoChange as Callback, and decodes a
 * 16-bit Type code followed by a FactionId string.
 */
using System;

public class Action2955 : GameAction
{
	private ActionResult actionResult;

	public Action2955()
		: base(2955)
	{
		Callback = GangDec.OnFactionInfoChange;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Type"] = reader.getShort();
		actionResult["FactionId"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
