/*
 * Decodes an instance scene state and a list of animation ids, and registers
 * FubenDec.OnSetFubenScene as the callback.
 */
using System;

public class Action2518 : GameAction
{
	private ActionResult actionResult = null;

	public Action2518() : base(2518)
	{
		this.Callback = new Action<ActionResult>(FubenDec.OnSetFubenScene);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["State"] = reader.getByte();
		// The byte count caps the list at 255 ids, and each entry holds only an unsigned short Id
		// in its own ActionResult.
		int num = (int)reader.getByte();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["Id"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["AnimationList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
