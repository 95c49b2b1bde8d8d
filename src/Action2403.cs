/*
 * Sends action 2403 with task type and task id written raw through BinaryWriter, a byte then a
 * 32-bit int. It reads back the task id and two unsigned 16-bit values.
 */
using System.Net.Sockets;
using System.IO;

public class Action2403 : GameAction
{
    private ActionResult actionResult;
    public Action2403():base(2403){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<byte>("taskType"));
			        bw.Write(actionParam.Get<int>("taskId"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["TaskId"] = reader.getInt();
		// These values are unsigned shorts here, whereas Action2402 reads value1 and value2 as
		// ints.
		actionResult["value1"] = reader.getUShort();
		actionResult["value2"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
