/*
 * Writes a one-byte Lingdi through WriteBinary under action 2990; the reply reads no fields and
 * decodes to an empty result.
 */
using System.IO;

public class Action2990 : GameAction
{
	private ActionResult actionResult;

	public Action2990()
		: base(2990)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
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
