/// <summary>
/// Decodes a MapType byte and a four-byte MapId for action 2575 and uses TeamDec.OnCallBackTeam as
/// Callback. The request carries no fields.
/// </summary>
public class Action2575 : GameAction
{
	private ActionResult actionResult;

	public Action2575()
		: base(2575)
	{
		Callback = TeamDec.OnCallBackTeam;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MapType"] = reader.getByte();
		actionResult["MapId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
