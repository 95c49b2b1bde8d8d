/// <summary>
/// Asks a member to leave the gang (GangEnc.GetDismiss); the reply names the member removed.
/// </summary>
public class Action2974 : GameAction
{
	private ActionResult actionResult;

	public Action2974()
		: base(2974)
	{
		Callback = GangDec.OnGetDismiss;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("UserId", actionParam.Get<int>("userId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
