/// <summary>
/// Writes a team id as the TeamId string for action 2566 and uses TeamDec.OnGetApply as Callback.
/// Nothing is read from the reply.
/// </summary>
public class Action2566 : GameAction
{
	private ActionResult actionResult;

	public Action2566()
		: base(2566)
	{
		Callback = TeamDec.OnGetApply;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("TeamId", actionParam.Get<string>("teamId"));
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
