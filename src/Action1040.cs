
//向二级密码服务器发出认证请求（因为经常会提升服务器性能，所以不再使用1145/1199）
public class Action1040 : GameAction
{
	private ActionResult actionResult;

	public Action1040() : base(1040)
	{
		// The callback is taken from an instance reached through Global during construction, so
		// that instance must exist before this action is created.
		Callback = Global.GetInstance.Fairyland.InputPassword;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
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
