/*
 * Sends a page number as one raw byte through WriteBinary under action 2986 and decodes Page,
 * TotalPage and a byte-counted List of time-stamped Content strings.
 */
using System;
using System.IO;

public class Action2986 : GameAction
{
	private ActionResult actionResult;

	public Action2986()
		: base(2986)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// The stored value must be a boxed byte; unboxing a boxed int here throws
			// InvalidCastException.
			bw.Write((byte)actionParam["page"]);
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Page"] = reader.getByte();
		actionResult["TotalPage"] = reader.getByte();
		byte b = reader.getByte();
		// The count is a single byte, so the list holds at most 255 entries.
		ActionResult[] array = new ActionResult[b];
		for (int i = 0; i < b; i++)
		{
			ActionResult actionResult = new ActionResult();
			actionResult["Time"] = DateTime.FromBinary(reader.getLong());
			actionResult["Content"] = reader.readString();
			array[i] = actionResult;
		}
		actionResult["List"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
