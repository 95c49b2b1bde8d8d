/// <summary>
/// Action 2908 sends a UUID and a bankCode string, taking the UUID from the actionParam key "uUID",
/// and reads back one int LingStone for HorseDec.OnGetLingShiReleaseHorse.
/// </summary>
public class Action2908 : GameAction
{
	private ActionResult actionResult;

	public Action2908()
		: base(2908)
	{
		Callback = HorseDec.OnGetLingShiReleaseHorse;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
		writer.writeString("bankCode", actionParam.Get<string>("bankCode"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["LingStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
