/// <summary>
/// Sends request 2109 with an empty body, decodes an empty ActionResult, and is constructed with
/// BattleDec.OnBattleSlow as its Callback.
/// </summary>
public class Action2109 : GameAction
{
	private ActionResult actionResult;

	public Action2109 ()
		: base (2109)
	{
		this.Callback = BattleDec.OnBattleSlow;
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		;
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
