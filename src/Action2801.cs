/// <summary>
/// Action 2801 sends nothing and decodes an int-counted list of sell entries, then two bytes,
/// SellTimes and SellNum, that follow the whole list in the reply.
/// </summary>
public class Action2801 : GameAction
{
	private ActionResult actionResult;

	public Action2801()
		: base(2801)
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
			// This local shadows the field inside the loop, so each entry's keys go to the entry,
			// and only the lines after the loop write to the field.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["SellUUID"] = reader.readString();
			actionResult["ItemId"] = reader.getInt();
			actionResult["Time"] = reader.readString();
			actionResult["Num"] = reader.getInt();
			actionResult["Price"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["MySellList"] = array;
		actionResult["SellTimes"] = reader.getByte();
		actionResult["SellNum"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
