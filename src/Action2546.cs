/*
 * Requests the entry at a byte index for action 2546. It decodes the reply's index byte and then
 * its score string, in that order, into Index and Score.
 */
using System;
using System.IO;

public class Action2546 : GameAction
{
	private ActionResult actionResult;

	public Action2546()
		: base(2546)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("index"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Index"] = reader.getByte();
		actionResult["Score"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
