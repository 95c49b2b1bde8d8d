/*
 * Decodes the current world line id, a single byte, and registers MapDec.OnGetCurMapLine as the
 * callback; the request has no parameters.
 */
using System;

public class Action2531 : GameAction
{
	private ActionResult actionResult = null;

	public Action2531() : base(2531)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnGetCurMapLine);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["WorldLineId"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
