/*
 * Writes a one-byte Type through WriteBinary under action 2989 and decodes four strings, Luoxue,
 * Jinghong, Lieyan and Wangyue, in that fixed order.
 */
using System;
using System.IO;

public class Action2989 : GameAction
{
	private ActionResult actionResult;

	public Action2989()
		: base(2989)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			bw.Write(actionParam.Get<byte>("Type"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// Keys follow position only, so the four strings must arrive in this order.
		actionResult["Luoxue"] = reader.readString();
		actionResult["Jinghong"] = reader.readString();
		actionResult["Lieyan"] = reader.readString();
		actionResult["Wangyue"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
