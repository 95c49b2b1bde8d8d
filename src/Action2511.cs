/// <summary>
/// Shows the single string in this response through GameBase.Msg and keeps an empty ActionResult,
/// so GetResponseData returns a result with no keys.
/// </summary>
public class Action2511 : GameAction
{
	private ActionResult actionResult = null;

	public Action2511() : base(2511)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		GameBase.Msg(reader.readString(), null, true);
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
