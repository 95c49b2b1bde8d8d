/// <summary>
/// Sends nothing under action 2971, with GangDec.OnGetShake as Callback, and decodes two 32-bit
/// values, XianBi then XianStone, into the result.
/// </summary>
public class Action2971 : GameAction
{
	private ActionResult actionResult;

	public Action2971()
		: base(2971)
	{
		Callback = GangDec.OnGetShake;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["XianBi"] = reader.getInt();
		actionResult["XianStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
