/// <summary>
/// Action 2800 sends an IsRefresh int flag and reads back a short SellLimit, a long RefreshTime and
/// an int XianStone, which go to HomeExchangeDec.OnRefreshExchange through the callback.
/// </summary>
public class Action2800 : GameAction
{
	private ActionResult actionResult;

	public Action2800()
		: base(2800)
	{
		Callback = HomeExchangeDec.OnRefreshExchange;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("IsRefresh", actionParam.Get<int>("isRefresh"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["SellLimit"] = reader.getShort();
		actionResult["RefreshTime"] = reader.getLong();
		actionResult["XianStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
