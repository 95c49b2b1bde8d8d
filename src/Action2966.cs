/// <summary>
/// Sends nothing under action 2966, with GangDec.OnGetExitFuDiExp as Callback, and decodes three
/// 32-bit values, Exp, Level and VaryExp, in that order.
/// </summary>
public class Action2966 : GameAction
{
	private ActionResult actionResult;

	public Action2966()
		: base(2966)
	{
		Callback = GangDec.OnGetExitFuDiExp;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Exp"] = reader.getInt();
		actionResult["Level"] = reader.getInt();
		actionResult["VaryExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
