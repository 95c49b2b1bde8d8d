/// <summary>
/// Sends a battleIdList string under action 3002 and decodes a two-level structure: a counted
/// GangList whose each entry holds a FactionId and its own counted GangMemberList.
/// </summary>
public class Action3002 : GameAction
{
	private ActionResult actionResult;

	public Action3002()
		: base(3002)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("BattleIdList", actionParam.Get<string>("battleIdList"));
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
			actionResult["FactionId"] = reader.readString();
			// Each gang carries its own member count, read right after its FactionId; a count of
			// zero gives an empty member array.
			int num2 = reader.getInt();
			ActionResult[] array2 = new ActionResult[num2];
			for (int j = 0; j < num2; j++)
			{
				ActionResult actionResult2 = new ActionResult();
				reader.recordBegin();
				actionResult2["BattleId"] = reader.getByte();
				actionResult2["RoleName"] = reader.readString();
				actionResult2["RoleLv"] = reader.getUShort();
				actionResult2["Job"] = reader.getByte();
				actionResult2["Times"] = reader.getByte();
				actionResult2["Score"] = reader.getUShort();
				reader.recordEnd();
				array2[j] = actionResult2;
			}
			actionResult["GangMemberList"] = array2;
			// The gang record closes only after its member records, so the member records nest
			// inside it.
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["GangList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
