/// <summary>
/// Sends PropId and TargetId as named Int32 fields, EquipType as a byte and Password as a string.
/// It reads nothing back, leaving an empty ActionResult.
/// </summary>
public class Action2308 : GameAction
{
	private ActionResult actionResult;

	public Action2308 ()
		: base (2308)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("PropId", actionParam.Get<int>("propId"));
		writer.writeInt32("TargetId", actionParam.Get<int>("TargetId"));
		writer.writeByte("EquipType", actionParam.Get<byte>("equipType"));
		writer.writeString("Password", actionParam.Get<string>("password"));
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
