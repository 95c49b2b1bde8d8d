/*
 * Decodes reply 5001 into four currency amounts and hands them to YoujianDec.SetResource as the
 * callback.
 */
using UnityEngine;

public class Action5001 : GameAction
{
	private ActionResult actionResult;

	public Action5001() : base(5001)
	{
		this.Callback = YoujianDec.SetResource;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["diamond"] = reader.getInt();
		actionResult["ingot"] = reader.getInt();
		// The last two amounts are 64-bit reads after two 32-bit ones; the order must match the
		// packet exactly.
		actionResult["bank"] = reader.getLong();
		actionResult["bag_goldcoin"] = reader.getLong();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
