/// <summary>
/// Sends request 2103 with one named Int32 field, WitnessUserId, taken from the ActionParam key
/// witnessUserId. It reads no reply fields and leaves an empty ActionResult.
/// </summary>
public class Action2103 : GameAction
{
	private ActionResult actionResult;

	public Action2103 ()
		: base (2103)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("WitnessUserId", actionParam.Get<int>("witnessUserId"));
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
