/// <summary>
/// Sends a BankPwd string under action 2979 with GangDec.OnGetQuitGang as Callback; the reply reads
/// no fields and decodes to an empty result.
/// </summary>
public class Action2979 : GameAction
{
	private ActionResult actionResult;

	public Action2979()
		: base(2979)
	{
		Callback = GangDec.OnGetQuitGang;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("BankPwd", actionParam.Get<string>("bankPwd"));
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
