/// <summary>
/// Sends one monster id, widened from short to a 32-bit field, under action 2964 with
/// GangDec.OnGetFengmoDongBattle as Callback; the reply decodes to an empty result.
/// </summary>
public class Action2964 : GameAction
{
	private ActionResult actionResult;

	public Action2964()
		: base(2964)
	{
		Callback = GangDec.OnGetFengmoDongBattle;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("MonseterId", actionParam.Get<short>("monseterId"));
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
