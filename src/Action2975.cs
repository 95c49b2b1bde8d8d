/// <summary>
/// Sends a BankPwd string under action 2975, with GangDec.OnGetDisbandGang as Callback, and decodes
/// a single 64-bit DestroyTime value into the result.
/// </summary>
public class Action2975 : GameAction
{
	private ActionResult actionResult;

	public Action2975()
		: base(2975)
	{
		Callback = GangDec.OnGetDisbandGang;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("BankPwd", actionParam.Get<string>("bankPwd"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["DestroyTime"] = reader.getLong();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
