/*
 * Sends action 2507 with a map id as a raw 32-bit int. It reads back a MapUUID string, a short
 * MapId, a short CountDown and a byte Mode for FubenDec.OnReceiveEnterFuben.
 */
using System.Net.Sockets;
using System.IO;

public class Action2507 : GameAction
{
    private ActionResult actionResult;
    public Action2507():base(2507){Callback = FubenDec.OnReceiveEnterFuben;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<int>("mapId"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MapUUID"] = reader.readString();
		// MapId comes back as a short although it is sent as an int.
		actionResult["MapId"] = reader.getShort();
		actionResult["CountDown"] = reader.getShort();
		actionResult["Mode"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
