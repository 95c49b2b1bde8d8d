/// <summary>
/// Sends a pet UUID as action 2945 and decodes the reply into PetUUid, AddExp, Exp and Level, read
/// in that order; GetResponseData returns null until a reply is decoded.
/// </summary>
public class Action2945 : GameAction
{
	private ActionResult actionResult;

	public Action2945()
		: base(2945)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("PetUUid", actionParam.Get<string>("petUUid"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["PetUUid"] = reader.readString();
		actionResult["AddExp"] = reader.getInt();
		actionResult["Exp"] = reader.getInt();
		actionResult["Level"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
