/*
 * Sends a chosen HomeType and decodes the resulting type and LingStone count for
 * FriendJyDec.OnChangeType.
 */
using System;

public class Action2524 : GameAction
{
	private ActionResult actionResult = null;

	public Action2524() : base(2524)
	{
		this.Callback = new Action<ActionResult>(FriendJyDec.OnChangeType);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("HomeType", actionParam.Get<int>("HomeType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// HomeType goes out as an int32 but comes back as a byte, so values above 255 cannot
		// round-trip.
		this.actionResult["HomeType"] = reader.getByte();
		this.actionResult["LingStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
