/*
 * Sends action 2353 with the opponent's user id as a named 32-bit field and reads nothing back, so
 * the result is always an empty ActionResult.
 */
using System.Net.Sockets;

public class Action2353 : GameAction
{
    private ActionResult actionResult;
    public Action2353():base(2353){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OppentUserId", actionParam.Get<int>("oppentUserId"));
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
