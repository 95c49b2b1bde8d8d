/// <summary>
/// Asks for the reward of the JingHongLing five-elements game; the reply's State (0 nothing to
/// give, 1 a gift, else none today) goes to the callback the sender gives
/// (JingHongLing.OnRewardResult).
/// </summary>
public class Action2034 : GameAction
{
	private ActionResult actionResult = null;

	public Action2034() : base(2034)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["State"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
