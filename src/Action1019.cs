
//通知客户端处理什么时候发1073

public class Action1019 : GameAction
{
	private ActionResult actionResult;

	public Action1019() : base(1019)
	{
		Callback = UserloginDec.NotifyProcess;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// The reply is a single 32-bit code passed to the notify handler, and the request sends
		// nothing.
		actionResult["Code"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
