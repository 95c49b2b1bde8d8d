/*
 * Request 2720 writes a uint id and then a long time through a BinaryWriter; the reply is an int
 * length plus that many bytes, stored raw under "data".
 */
using System.IO;

public class Action2720 : GameAction
{
	private ActionResult actionResult;

	public Action2720()
		: base(2720)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<uint>("id"));
			// The fields are positional, so time must follow id.
			bw.Write(actionParam.Get<long>("time"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		actionResult["data"] = reader.readBytes(num);
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
