/*
 * Sends action 2401 with an empty binary body. It decodes a list of task states into TaskItemInfo,
 * each with type, number, id, two values, a reward flag and a state.
 */
using System.Net.Sockets;
using System.IO;

public class Action2401 : GameAction
{
    private ActionResult actionResult;
    public Action2401():base(2401){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// The delegate writes nothing, but the empty body is still produced through WriteBinary.
		this.WriteBinary(writer, delegate(BinaryWriter bw) {
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// This list count is a 32-bit int rather than a byte.
		int count = reader.getInt();
		ActionResult[] values = new ActionResult[count];
		for (int i = 0; i < count; i++)
		{
		 ActionResult item = new ActionResult();
		   reader.recordBegin();
		   item["TaskType"] = reader.getByte();
		   item["TaskNum"] = reader.getInt();
		   item["TaskId"] = reader.getInt();
		   item["value1"] = reader.getInt();
		   item["value2"] = reader.getInt();
		   item["IsReward"] = reader.getByte();
		   item["TaskState"] = reader.getByte();
		   reader.recordEnd();
		   values[i] = item;
		}
		actionResult["TaskItemInfo"] = values;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
