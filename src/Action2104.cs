/// <summary>
/// Sends request 2104 with no parameters and decodes nothing from the reply, so GetResponseData
/// yields an empty ActionResult once a decode has run.
/// </summary>
public class Action2104 : GameAction
{
	private ActionResult actionResult;

	public Action2104 ()
		: base (2104)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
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
