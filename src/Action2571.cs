/// <summary>
/// Server push to the captain: a member (Content, the name) asks to become captain.
/// </summary>
public class Action2571 : GameAction
{
	private ActionResult actionResult;

	public Action2571()
		: base(2571)
	{
		Callback = TeamDec.OnApplyUpCaptainNoticeTeam;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Content"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
