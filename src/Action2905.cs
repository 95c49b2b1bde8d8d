/// <summary>
/// Action 2905 sends a horse uuid and reads back that uuid plus one State byte, passing the result
/// to HorseDec.OnIsRide through the callback.
/// </summary>
public class Action2905 : GameAction
{
	private ActionResult actionResult;

	public Action2905()
		: base(2905)
	{
		Callback = HorseDec.OnIsRide;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("HorseUUID", actionParam.Get<string>("horseUUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["HorseUUID"] = reader.readString();
		actionResult["State"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
