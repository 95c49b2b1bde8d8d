/// <summary>
/// Action 2904 sends a horse uuid and a bank password string as named fields and reads back only
/// the horse uuid, which HorseDec.OnUncompensatedRestHorse receives through the callback.
/// </summary>
public class Action2904 : GameAction
{
	private ActionResult actionResult;

	public Action2904()
		: base(2904)
	{
		Callback = HorseDec.OnUncompensatedRestHorse;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("HorseUUID", actionParam.Get<string>("horseUUID"));
		writer.writeString("BankPassword", actionParam.Get<string>("bankPassword"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HorseUUID"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
