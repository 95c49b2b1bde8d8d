/// <summary>
/// Sends a MailContent string under action 2981, with GangDec.OnGetSendMail as Callback, and
/// decodes an unsigned 16-bit SendMailAvailableCount from the reply.
/// </summary>
public class Action2981 : GameAction
{
	private ActionResult actionResult;

	public Action2981()
		: base(2981)
	{
		Callback = GangDec.OnGetSendMail;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("MailContent", actionParam.Get<string>("mailContent"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["SendMailAvailableCount"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
