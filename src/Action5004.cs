/*
 * Decodes notification 5004 into a single MessType byte and hands it to YoujianDec.OnReceiveMsg;
 * the request carries no parameters.
 */
using UnityEngine;

public class Action5004 : GameAction
{
	private ActionResult actionResult;

	public Action5004() : base(5004)
	{
		this.Callback = YoujianDec.OnReceiveMsg;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MessType"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
