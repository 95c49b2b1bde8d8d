/// <summary>
/// Sends a Notice string under action 2980 with GangDec.OnGetGangNotice as Callback; the reply
/// reads no fields and decodes to an empty result.
/// </summary>
public class Action2980 : GameAction
{
	private ActionResult actionResult;

	public Action2980()
		: base(2980)
	{
		Callback = GangDec.OnGetGangNotice;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("Notice", actionParam.Get<string>("notice"));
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
