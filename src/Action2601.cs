/// <summary>
/// Sends a UUID and a newName as named strings for action 2601. It decodes the NewName string
/// returned in the reply.
/// </summary>
public class Action2601 : GameAction
{
	private ActionResult actionResult;

	public Action2601()
		: base(2601)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		writer.writeString("newName", actionParam.Get<string>("newName"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["NewName"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
