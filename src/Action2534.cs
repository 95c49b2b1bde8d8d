/// <summary>
/// Sends a VoidDevilID string as a named field; the reply body is not read and an empty
/// ActionResult is kept.
/// </summary>
public class Action2534 : GameAction
{
	private ActionResult actionResult = null;

	public Action2534() : base(2534)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("VoidDevilID", actionParam.Get<string>("voidDevilID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
