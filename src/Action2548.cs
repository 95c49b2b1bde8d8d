/*
 * Sends a user id as a four-byte integer for action 2548. No reply fields are read, so decoding
 * leaves an empty ActionResult.
 */
using System.IO;

public class Action2548 : GameAction
{
	private ActionResult actionResult;

	public Action2548()
		: base(2548)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("userId"));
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
