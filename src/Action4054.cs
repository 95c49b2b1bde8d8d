/*
 * Sends one byte taken from the "num" parameter as request 4054 and decodes a single byte Success
 * flag from the reply; no callback is set here.
 */
using System.IO;
using UnityEngine;

public class Action4054 : GameAction
{
	private ActionResult actionResult;

	public Action4054() : base(4054)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The parameter is read as a byte, so one byte is written.
			bw.Write(actionParam.Get<byte>("num"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Success"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
