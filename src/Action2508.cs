/*
 * Sends action 2508 with map id, map UUID and an ack byte as raw binary. It reads only a UserName
 * string, with FubenDec.OnRefuseEnterFuben as Callback.
 */
using System.Net.Sockets;
using System.IO;

public class Action2508 : GameAction
{
    private ActionResult actionResult;
    public Action2508():base(2508){Callback = FubenDec.OnRefuseEnterFuben;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<int>("mapID"));
			        // BinaryWriter writes the UUID with a length prefix before its bytes, and the
			        // one-byte ack follows it.
			        bw.Write(actionParam.Get<string>("mapUUID"));
			        bw.Write(actionParam.Get<byte>("ack"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserName"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
