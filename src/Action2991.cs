/*
 * Writes a one-byte forbid flag then a 4-byte userId through WriteBinary under action 2991; the
 * reply reads no fields and decodes to an empty result.
 */
using System.IO;

public class Action2991 : GameAction
{
	private ActionResult actionResult;

	public Action2991()
		: base(2991)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<bool>("forbid"));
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
