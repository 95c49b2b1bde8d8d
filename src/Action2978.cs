/// <summary>
/// Sends a BankPwd string under action 2978, with GangDec.OnGetResignJob as Callback, and decodes
/// two single bytes, OldJob then NewJob, in that order.
/// </summary>
public class Action2978 : GameAction
{
	private ActionResult actionResult;

	public Action2978()
		: base(2978)
	{
		Callback = GangDec.OnGetResignJob;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("BankPwd", actionParam.Get<string>("bankPwd"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["OldJob"] = reader.getByte();
		actionResult["NewJob"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
