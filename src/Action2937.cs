/// <summary>
/// Action 2937 sends a faction id; its decode reads nothing, so GangDec.OnGetApplyJoin receives an
/// empty ActionResult.
/// </summary>
public class Action2937 : GameAction
{
	private ActionResult actionResult;

	public Action2937()
		: base(2937)
	{
		Callback = GangDec.OnGetApplyJoin;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("FactionId", actionParam.Get<string>("factionId"));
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
