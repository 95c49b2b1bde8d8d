/*
 * Sends position plus team group, map id and key as raw binary. It shares SynEntityMgr.RecvConfirm
 * and the serverTime reply layout with Action2501.
 */
using System.Net.Sockets;
using System.IO;

public class Action2504 : GameAction
{
    private ActionResult actionResult;
    public Action2504():base(2504){Callback = SynEntityMgr.RecvConfirm;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		    this.WriteBinary(writer, delegate(BinaryWriter bw) {
			        bw.Write(actionParam.Get<int>("x"));
			        bw.Write(actionParam.Get<int>("y"));
			        bw.Write(actionParam.Get<short>("vdir"));
			        // Here teamGroup is a string, which BinaryWriter writes with a length prefix,
			        // whereas Action2501 sends it as a named int.
			        bw.Write(actionParam.Get<string>("teamGroup"));
			        bw.Write(actionParam.Get<int>("mapId"));
			        bw.Write(actionParam.Get<int>("key"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["serverTime"] = reader.getLong();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
