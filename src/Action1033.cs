
//充值转移
public class Action1033 : GameAction
{
	private ActionResult actionResult;

	public Action1033() : base(1033)
	{
		// Neither direction carries fields: the request is empty, and the handler always receives
		// an empty ActionResult.
		Callback = RechargeDec.OnRechargeTransfer;
	}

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
