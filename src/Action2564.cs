/// <summary>
/// Sends an empty binary body for action 2564 and uses TeamDec.OnGetMatchSelect as Callback. It
/// decodes three bytes in stream order: BuildTeamId, ApplicantJob and IsMatch.
/// </summary>
public class Action2564 : GameAction
{
	private ActionResult actionResult;

	public Action2564()
		: base(2564)
	{
		Callback = TeamDec.OnGetMatchSelect;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["BuildTeamId"] = reader.getByte();
		actionResult["ApplicantJob"] = reader.getByte();
		actionResult["IsMatch"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
