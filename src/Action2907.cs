/// <summary>
/// Action 2907 sends nothing and reads a single float MoveSpeed, which HorseDec.OnChangeMoveSpeed
/// receives through the callback.
/// </summary>
public class Action2907 : GameAction
{
	private ActionResult actionResult;

	public Action2907()
		: base(2907)
	{
		Callback = HorseDec.OnChangeMoveSpeed;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["MoveSpeed"] = reader.getFloat();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
