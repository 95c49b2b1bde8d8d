
//设置密码和手机号
public class Action1025 : GameAction
{
	private ActionResult actionResult;

	public Action1025() : base(1025)
	{
		// += keeps any handlers that are already attached.
		Callback += UserloginDec.InitPwdAndPhone;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Four named strings are sent in this order. The reply carries no fields, so the handler
		// gets an empty ActionResult.
		writer.writeString("MobilePhone", actionParam.Get<string>("mobilePhone"));

		writer.writeString("PwdMd5", actionParam.Get<string>("pwdMd5"));

		writer.writeString("VerificationCode", actionParam.Get<string>("verificationCode"));

		writer.writeString("WeiXinToken", actionParam.Get<string>("weiXinToken"));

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
