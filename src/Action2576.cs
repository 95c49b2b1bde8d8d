/// <summary>
/// The captain disbands the team; the reply, and the push to the members, carry no fields.
/// </summary>
public class Action2576 : GameAction
{
	private ActionResult actionResult;

	public Action2576()
		: base(2576)
	{
		Callback = TeamDec.OnDisbandTeam;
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
