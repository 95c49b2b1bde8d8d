/*
 * Decodes the GameIndex int from the response and registers FubenDec.OnStartGame as the callback;
 * the request carries no parameters.
 */
using System;

public class Action2523 : GameAction
{
	private ActionResult actionResult = null;

	public Action2523() : base(2523)
	{
		this.Callback = new Action<ActionResult>(FubenDec.OnStartGame);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["GameIndex"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
