/*
 * Decodes one content string and registers MapDec.OnOpenLayer as the callback; the request carries
 * no parameters.
 */
using System;

public class Action2533 : GameAction
{
	private ActionResult actionResult = null;

	public Action2533() : base(2533)
	{
		this.Callback = new Action<ActionResult>(MapDec.OnOpenLayer);
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		// The key is lowercase content, so a lookup under Content will not find it.
		this.actionResult["content"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
