/*
 * Decodes one changed home building for HomeLogicDec.OnHomeBuildingChange.
 */
using System;

public class Action2539 : GameAction
{
	private ActionResult actionResult = null;

	public Action2539() : base(2539)
	{
		this.Callback = new Action<ActionResult>(HomeLogicDec.OnHomeBuildingChange);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["UUID"] = reader.readString();
		byte b = reader.getByte();
		this.actionResult["BuildingId"] = b;
		this.actionResult["PosX"] = reader.getInt();
		this.actionResult["PosY"] = reader.getInt();
		// The trailing field depends on BuildingId: ids 6 and 7 read a Name string, and any other
		// id reads a BelongId int, so the result holds exactly one of those two keys.
		if (b == 6 || b == 7)
		{
			this.actionResult["Name"] = reader.readString();
		}
		else
		{
			this.actionResult["BelongId"] = reader.getInt();
		}
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
