/// <summary>
/// A member's request to become captain; the reply, with no fields, tells the member it went out.
/// </summary>
public class Action2570 : GameAction
{
	private ActionResult actionResult;

	public Action2570()
		: base(2570)
	{
		Callback = TeamDec.OnApplyUpCaptainTeam;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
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
