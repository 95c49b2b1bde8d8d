/*
 * Decodes reply 4053 into a single byte Level; no callback is set and the request carries no
 * parameters.
 */
using UnityEngine;

public class Action4053 : GameAction
{
	private ActionResult actionResult;

	/// <summary>
	/// Passes the literal 4053, since ActionIDDefine has no constant for this id.
	/// </summary>
	public Action4053() : base(4053)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Level"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
