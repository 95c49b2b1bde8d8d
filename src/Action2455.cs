/*
 * Sends action 2455 with no parameters and no Callback, and never reads the reply, so
 * GetResponseData returns an empty ActionResult.
 */
using System.Net.Sockets;

public class Action2455 : GameAction
{
    private ActionResult actionResult;
    public Action2455():base(2455){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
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
