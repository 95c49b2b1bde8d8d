/*
 * Sends a user id as a four-byte integer for action 2547. It decodes a count byte followed by a
 * date-time into Count and NextTime.
 */
using System.IO;

public class Action2547 : GameAction
{
	private ActionResult actionResult;

	public Action2547()
		: base(2547)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate(BinaryWriter bw)
		{
			// BinaryWriter writes the int as four little-endian bytes.
			bw.Write(actionParam.Get<int>("userId"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Count"] = reader.getByte();
		actionResult["NextTime"] = reader.getDateTime();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
