/// <summary>
/// Requests all teams for action 2562 with an empty binary body and uses TeamDec.OnGetAllTeamList
/// as Callback. The reply is a four-byte count followed by that many team records, stored in
/// Teamlist.
/// </summary>
public class Action2562 : GameAction
{
	private ActionResult actionResult;

	public Action2562()
		: base(2562)
	{
		Callback = TeamDec.OnGetAllTeamList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, delegate
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		// Each record is read as a TeamId string, two bytes, a RoleName string and then two
		// unsigned shorts. A count of zero yields an empty array.
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["TeamId"] = reader.readString();
			actionResult["BuildTeamId"] = reader.getByte();
			actionResult["Num"] = reader.getByte();
			actionResult["RoleName"] = reader.readString();
			actionResult["RoleLv"] = reader.getUShort();
			actionResult["ModeId"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["Teamlist"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
