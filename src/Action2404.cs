/*
 * Sends action 2404 with the same named task type and task id fields as Action2402, but leaves its
 * reply undecoded in an empty ActionResult.
 */
using System.Net.Sockets;

public class Action2404 : GameAction
{
    private ActionResult actionResult;
    public Action2404():base(2404){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("TaskType", actionParam.Get<byte>("taskType"));
		writer.writeInt32("TaskId", actionParam.Get<int>("taskId"));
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
