/// <summary>
/// Sends nothing under action 2969, with GangDec.OnGetFuDiExp as Callback, and decodes a 32-bit Exp
/// followed by a 16-bit Time value.
/// </summary>
public class Action2969 : GameAction
{
	private ActionResult actionResult;

	public Action2969()
		: base(2969)
	{
		Callback = GangDec.OnGetFuDiExp;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["Exp"] = reader.getInt();
		actionResult["Time"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
