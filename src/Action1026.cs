
//获取短信验证码
public class Action1026 : GameAction
{
	private ActionResult actionResult;

	public Action1026() : base(1026)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Only the phone number is sent. No callback is set, and the reply decodes to an empty
		// ActionResult.
		writer.writeString("MobilePhoneNumber", actionParam.Get<string>("mobilePhoneNumber"));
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
