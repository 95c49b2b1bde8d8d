/// <summary>
/// Enrols the gang in the flag battle (GangEnc.EnrollDuoqi); the reply gives the gang funds left.
/// </summary>
public class Action3005 : GameAction
{
	private ActionResult actionResult;

	public Action3005()
		: base(3005)
	{
		Callback = GangDec.OnEnrollDuoqi;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FactionFounds"] = reader.getUInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
