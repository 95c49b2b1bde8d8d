/*
 * Sends the same position fields as Action2500 plus a team group, but as named fields. It reads
 * back a 64-bit serverTime for the SynEntityMgr.RecvConfirm Callback.
 */
using System.Net.Sockets;

public class Action2501 : GameAction
{
    private ActionResult actionResult;
    public Action2501():base(2501){Callback = SynEntityMgr.RecvConfirm;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("X", actionParam.Get<int>("x"));
		writer.writeInt32("Y", actionParam.Get<int>("y"));
		// writeWord takes a ushort, so the short is reinterpreted bit for bit; a vdir of -1 goes
		// out as 65535.
		writer.writeWord("VDir", (ushort) actionParam.Get<short>("vdir"));
		writer.writeInt32("TeamGroup", actionParam.Get<int>("teamGroup"));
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
