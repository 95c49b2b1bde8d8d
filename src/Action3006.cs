/// <summary>
/// Sends nothing under action 3006, with GangDec.OnGetDuoQiBattle as Callback, and decodes a
/// counted GangInfoList of faction id, name and level, followed by BeginTime and EndTime.
/// </summary>
public class Action3006 : GameAction
{
	private ActionResult actionResult;

	public Action3006()
		: base(3006)
	{
		Callback = GangDec.OnGetDuoQiBattle;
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
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["FactionId"] = reader.readString();
			actionResult["FactionName"] = reader.readString();
			actionResult["FactionLv"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["GangInfoList"] = array;
		// The two 64-bit times follow the entire list, so they are read only after every faction
		// record.
		actionResult["BeginTime"] = reader.getULong();
		actionResult["EndTime"] = reader.getULong();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
