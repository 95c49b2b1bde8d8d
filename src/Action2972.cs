/// <summary>
/// Sends nothing under action 2972, with GangDec.OnGetWages as Callback, and decodes two 32-bit
/// values, Xianbi then RoleExp, into the result.
/// </summary>
public class Action2972 : GameAction
{
	private ActionResult actionResult;

	public Action2972()
		: base(2972)
	{
		Callback = GangDec.OnGetWages;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Xianbi"] = reader.getInt();
		actionResult["RoleExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
