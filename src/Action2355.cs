/*
 * Sends action 2355 with no parameters and stores the single 32-bit Time value from the reply; the
 * constructor assigns no Callback.
 */
using System.Net.Sockets;

public class Action2355 : GameAction
{
    private ActionResult actionResult;
    public Action2355():base(2355){}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Time"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}

}
