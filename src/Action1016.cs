
//角色改名
public class Action1016 : GameAction
{
	private ActionResult actionResult;

	public Action1016() : base(1016)
	{
		// The requested name goes out as one named string, and the reply carries one string stored
		// under NewRoleName for the rename handler.
		Callback = CreateRoleDec.RoleRename;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("RoleName", actionParam.Get<string>("roleName"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["NewRoleName"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
