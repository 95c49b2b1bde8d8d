/*
 * Sends a single follow byte for action 2554 and uses TeamDec.OnGetFollow as Callback. The reply
 * is decoded to an empty ActionResult.
 */
using System.IO;

public class Action2554 : GameAction
{
	private ActionResult actionResult;

	public Action2554()
		: base(2554)
	{
		Callback = TeamDec.OnGetFollow;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("follow"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
