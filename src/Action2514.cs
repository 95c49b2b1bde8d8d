/// <summary>
/// Ignores the response body and enters world map 6 at 520, 338; actionResult is never assigned, so
/// GetResponseData returns null.
/// </summary>
public class Action2514 : GameAction
{
	private ActionResult actionResult = null;

	public Action2514() : base(2514)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		MapEnc.EnterWorldMap(6, 520f, 338f);
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
