/// <summary>
/// Sends a BankPwd string under action 2977, with GangDec.OnGetReplaceMaster as Callback, and
/// decodes two 32-bit ids, NewLeaderId then OldLeaderId, in that order.
/// </summary>
public class Action2977 : GameAction
{
	private ActionResult actionResult;

	public Action2977()
		: base(2977)
	{
		Callback = GangDec.OnGetReplaceMaster;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("BankPwd", actionParam.Get<string>("bankPwd"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["NewLeaderId"] = reader.getInt();
		actionResult["OldLeaderId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
