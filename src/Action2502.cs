/*
 * Sends action 2502 with no parameters and reads one unsigned 32-bit UserId, with
 * SynEntityMgr.Leave registered as Callback.
 */
using System.Net.Sockets;

public class Action2502 : GameAction
{
    private ActionResult actionResult;
    public Action2502():base(2502){Callback = SynEntityMgr.Leave;}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserId"] = reader.getUInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
