/// <summary>
/// Enrols the gang in Mirror Fate (GangEnc.EnrollMirror); the reply gives the gang funds left.
/// </summary>
public class Action3000 : GameAction
{
	private ActionResult actionResult;

	public Action3000()
		: base(3000)
	{
		Callback = GangDec.OnEnrollMirror;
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
