/// <summary>
/// Sends a PetUUid string and a one-byte room index as action 2944, then decodes a reply holding
/// only the PetUUid, which GetResponseData returns.
/// </summary>
public class Action2944 : GameAction
{
	private ActionResult actionResult;

	public Action2944()
		: base(2944)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("PetUUid", actionParam.Get<string>("petUUid"));
		writer.writeByte("RoomIdx", actionParam.Get<byte>("roomIdx"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["PetUUid"] = reader.readString();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
