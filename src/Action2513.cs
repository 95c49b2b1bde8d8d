/// <summary>
/// Decodes a response holding one string, stored under the Error key; no request parameters are
/// sent and no callback is registered.
/// </summary>
public class Action2513 : GameAction
{
	private ActionResult actionResult = null;

	public Action2513() : base(2513)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["Error"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
