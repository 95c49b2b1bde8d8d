
//修改角色密码
public class Action1006 : GameAction
{
	private ActionResult actionResult;

	public Action1006() : base(1006)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Both passwords go out as named string fields instead of a binary body. No callback is
		// set, and the reply decodes to an empty ActionResult.
		writer.writeString("password", actionParam.Get<string>("password"));
		writer.writeString("oldPassword", actionParam.Get<string>("oldPassword"));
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
