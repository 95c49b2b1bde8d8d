/// <summary>
/// Action 2931 sends an empty binary body and reads the faction's details as one flat record, in
/// order: name and id strings, a byte level, an unsigned short member cap, a uint fund, a notice
/// string, a byte, a long and an unsigned short.
/// </summary>
public class Action2931 : GameAction
{
	private ActionResult actionResult;

	public Action2931()
		: base(2931)
	{
		Callback = GangDec.OnGangInfo;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FactionName"] = reader.readString();
		actionResult["FactionId"] = reader.readString();
		actionResult["FactionLevel"] = reader.getByte();
		actionResult["FactionMemberMax"] = reader.getUShort();
		actionResult["FactionFounds"] = reader.getUInt();
		actionResult["FactionNotice"] = reader.readString();
		actionResult["FactionDisbandNum"] = reader.getByte();
		actionResult["FactionDestroyTime"] = reader.getLong();
		actionResult["SendMailAvailableCount"] = reader.getUShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
