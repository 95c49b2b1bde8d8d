
//请求充值余额
public class Action1036 : GameAction
{
	private ActionResult actionResult;

	public Action1036() : base(1036)
	{
		Callback = RechargeDec.OnGetRechargeMoney;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// Two doubles are read in a fixed order. The request sends nothing, so both values come
		// entirely from this reply.
		actionResult["PayMoney"] = reader.getDouble();

		actionResult["OpenBetaPayMoney"] = reader.getDouble();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
