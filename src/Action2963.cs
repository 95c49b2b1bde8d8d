/// <summary>
/// Sends nothing under action 2963, with GangDec.OnGetFengmoDong as Callback, and decodes a counted
/// FengmoDongList of monster id and Num records, then a trailing LastNum.
/// </summary>
public class Action2963 : GameAction
{
	private ActionResult actionResult;

	public Action2963()
		: base(2963)
	{
		Callback = GangDec.OnGetFengmoDong;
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
			actionResult["MonseterId"] = reader.getShort();
			actionResult["Num"] = reader.getUInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["FengmoDongList"] = array;
		// LastNum follows the whole list on the wire, so it can only be read after every record is
		// consumed.
		actionResult["LastNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
