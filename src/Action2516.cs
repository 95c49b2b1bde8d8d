/*
 * Decodes a list of nearby players and registers SynEntityMgr.SetPlayerList as the callback.
 */
using System;

public class Action2516 : GameAction
{
	private ActionResult actionResult = null;

	public Action2516() : base(2516)
	{
		this.Callback = new Action<ActionResult>(SynEntityMgr.SetPlayerList);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// The count is a signed short, so at most 32767 entries, and a negative value makes the
		// array allocation throw. Each record carries user id, name, mode id, position and mount
		// id, in that order.
		short num = reader.getShort();
		ActionResult[] array = new ActionResult[(int)num];
		for (int i = 0; i < (int)num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["UserId"] = reader.getInt();
			actionResult["RoleName"] = reader.readString();
			actionResult["ModeId"] = reader.getShort();
			actionResult["X"] = reader.getInt();
			actionResult["Y"] = reader.getInt();
			actionResult["MountsId"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["UserDataList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
