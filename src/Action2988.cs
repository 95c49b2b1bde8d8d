/*
 * Writes a 4-byte unsigned UserId then a one-byte Lingdi through WriteBinary under action 2988;
 * the reply reads no fields and decodes to an empty result.
 */
using System.IO;

public class Action2988 : GameAction
{
	private ActionResult actionResult;

	public Action2988()
		: base(2988)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<uint>("UserId"));
			bw.Write(actionParam.Get<byte>("Lingdi"));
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
