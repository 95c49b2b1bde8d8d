/// <summary>
/// Requests matching for action 2561 by writing the BuildTeamId and ApplicantJob bytes as named
/// fields. The reply decodes to an empty result, with TeamDec.OnGetMatch as Callback.
/// </summary>
public class Action2561 : GameAction
{
	private ActionResult actionResult;

	public Action2561()
		: base(2561)
	{
		Callback = TeamDec.OnGetMatch;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("BuildTeamId", actionParam.Get<byte>("buildTeamId"));
		writer.writeByte("ApplicantJob", actionParam.Get<byte>("applicantJob"));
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
