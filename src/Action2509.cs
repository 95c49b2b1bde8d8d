/*
 * Sends action 2509 with no parameters and decodes nothing, leaving an empty ActionResult;
 * FubenDec.OnStartEnterFuben is registered as Callback.
 */
using System.Net.Sockets;

public class Action2509 : GameAction
{
    private ActionResult actionResult;
    public Action2509():base(2509){Callback = FubenDec.OnStartEnterFuben;}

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
