/// <summary>
/// Sends an IsAgree byte for action 2572 and uses TeamDec.OnIsAgreeUpCaptainTeam as Callback. It
/// decodes a single Content string from the reply.
/// </summary>
public class Action2572 : GameAction
{
	private ActionResult actionResult;

	public Action2572()
		: base(2572)
	{
		Callback = TeamDec.OnIsAgreeUpCaptainTeam;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("IsAgree", actionParam.Get<byte>("isAgree"));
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
