
//获取角色信息改变
public class Action1012 : GameAction
{
	private ActionResult actionResult;

	public Action1012() : base(1012)
	{
		// The handler assigned here receives the decoded values, and the request itself has no
		// body.
		Callback = CreateRoleDec.OnCallRoleInfoChange;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// HP and MP are each followed by their limit, then come a 16-bit level and a 32-bit
		// experience value.
		actionResult["HP"] = reader.getInt();

		actionResult["HPLimit"] = reader.getInt();

		actionResult["MP"] = reader.getInt();

		actionResult["MPLimit"] = reader.getInt();

		actionResult["RoleLv"] = reader.getShort();

		actionResult["RoleExp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
