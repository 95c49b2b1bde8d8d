/*
 * Sends action 2402 with a task type byte and task id as named fields. It reads back one task
 * record with the same layout as each Action2401 list entry, stored flat rather than in an array.
 */
using System.Net.Sockets;

public class Action2402 : GameAction
{
    private ActionResult actionResult;
    public Action2402():base(2402){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("TaskType", actionParam.Get<byte>("taskType"));
		writer.writeInt32("TaskId", actionParam.Get<int>("taskId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["TaskType"] = reader.getByte();
		actionResult["TaskNum"] = reader.getInt();
		actionResult["TaskId"] = reader.getInt();
		actionResult["value1"] = reader.getInt();
		actionResult["value2"] = reader.getInt();
		actionResult["IsReward"] = reader.getByte();
		actionResult["TaskState"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
