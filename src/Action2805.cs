/// <summary>
/// Action 2805 sends no parameters and reads a short SellLimit, then an int XianStone, handing the
/// result to HomeExchangeDec.OnGetExpandSellLimit through its callback.
/// </summary>
public class Action2805 : GameAction
{
	private ActionResult actionResult;

	public Action2805()
		: base(2805)
	{
		Callback = HomeExchangeDec.OnGetExpandSellLimit;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["SellLimit"] = reader.getShort();
		actionResult["XianStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
