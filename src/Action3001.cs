/// <summary>
/// Sends nothing under action 3001 and decodes a counted Children_1 list of faction records, then
/// BeginTime, EndTime, Times and Score fields that follow the list on the wire.
/// </summary>
public class Action3001 : GameAction
{
	private ActionResult actionResult;

	public Action3001()
		: base(3001)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			// Loop-local result per faction; the name refers to the field again after the loop,
			// where the trailing fields are stored.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["FactionId"] = reader.readString();
			actionResult["FactionName"] = reader.readString();
			actionResult["TotalScore"] = reader.getUInt();
			actionResult["TotalNum"] = reader.getUInt();
			actionResult["FactionLv"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["Children_1"] = array;
		actionResult["BeginTime"] = reader.getULong();
		actionResult["EndTime"] = reader.getULong();
		actionResult["Times"] = reader.getByte();
		actionResult["Score"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
