/// <summary>
/// Writes a team id as the TeamId string for action 2563 and uses TeamDec.OnGetTeamMemberList as
/// Callback. The reply is a four-byte count of member records, stored in TeamMemberList.
/// </summary>
public class Action2563 : GameAction
{
	private ActionResult actionResult;

	public Action2563()
		: base(2563)
	{
		Callback = TeamDec.OnGetTeamMemberList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("TeamId", actionParam.Get<string>("teamId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleName"] = reader.readString();
			actionResult["RoleLv"] = reader.getUShort();
			// IsLeader stays a raw byte; it is not turned into a bool the way IsBattle is in
			// action 2600.
			actionResult["IsLeader"] = reader.getByte();
			actionResult["ModeId"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["TeamMemberList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
