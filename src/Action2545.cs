/*
 * Sends a byte index and a score string for action 2545. No reply fields are read, so
 * DecodePackage stores an empty ActionResult.
 */
using System.IO;

public class Action2545 : GameAction
{
	private ActionResult actionResult;

	public Action2545()
		: base(2545)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("index"));
			bw.Write(actionParam.Get<string>("score"));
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
