/*
 * Sends a UserId as a four-byte integer for action 2574. Nothing is read from the reply, so
 * decoding yields an empty ActionResult.
 */
using System.IO;

public class Action2574 : GameAction
{
	private ActionResult actionResult;

	public Action2574()
		: base(2574)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<int>("UserId"));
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
