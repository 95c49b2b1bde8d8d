/// <summary>
/// Sends EquipType, Password and PropID as named fields, then passes a fresh ActionResult and the
/// reader to Action3029.DecodePackageInlayOk. The reply layout is therefore whatever that method
/// reads.
/// </summary>
public class Action2306 : GameAction
{
	private ActionResult actionResult;

	public Action2306 ()
		: base (2306)
	{
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("EquipType", actionParam.Get<byte>("equipType"));
		writer.writeString("Password", actionParam.Get<string>("password"));
		writer.writeInt32("PropID", actionParam.Get<int>("propID"));
	}

	protected override void DecodePackage (NetReader reader)
	{
		actionResult = new ActionResult ();
		Action3029.DecodePackageInlayOk(actionResult,reader);
	}

	public override ActionResult GetResponseData ()
	{
		return actionResult;
	}
}
