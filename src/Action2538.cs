/*
 * Decodes a role's land plots for HomeLogicDec.OnLandSyn.
 */
using System;

public class Action2538 : GameAction
{
	private ActionResult actionResult = null;

	public Action2538() : base(2538)
	{
		this.Callback = new Action<ActionResult>(HomeLogicDec.OnLandSyn);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["RoleId"] = reader.getInt();
		// Up to 255 plots follow, each read as LandID, Status, SeedID and MatureLeftTime, in that
		// order.
		int num = (int)reader.getByte();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["LandID"] = reader.getInt();
			// Status is read as one byte here, whereas Action2512's land entries read it as an
			// int, so the two layouts cannot be swapped.
			actionResult["Status"] = reader.getByte();
			actionResult["SeedID"] = reader.getInt();
			actionResult["MatureLeftTime"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["LandList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
