/// <summary>
/// Action 2942 sends a byte BuildingType and reads back that byte, an unsigned short ID and an int
/// FactionFounds; no callback is set in its constructor.
/// </summary>
public class Action2942 : GameAction
{
	private ActionResult actionResult;

	public Action2942()
		: base(2942)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("BuildingType", actionParam.Get<byte>("buildingType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["BuildingType"] = reader.getByte();
		actionResult["ID"] = reader.getUShort();
		actionResult["FactionFounds"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
