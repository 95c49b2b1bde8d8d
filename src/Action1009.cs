
//请求微信登录
public class Action1009 : GameAction
{
	private ActionResult actionResult;

	public Action1009() : base(1009)
	{
		// += keeps any handler that is already attached.
		Callback += UserloginDec.OnWeixinAccessToken;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Only the code string is sent. The reply gives a 32-bit user id followed by two strings,
		// read in that order.
		writer.writeString("Code", actionParam.Get<string>("code"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["UserId"] = reader.getInt();

		actionResult["WeixinToken"] = reader.readString();

		actionResult["Sign"] = reader.readString();

	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
