/// <summary>
/// Action 2935 sends an item id and a count as named ints. It reads back the item id, count and
/// contribution, then an int-counted list of bag entries under BagAddList, for GangDec.OnGetBuy.
/// </summary>
public class Action2935 : GameAction
{
	private ActionResult actionResult;

	public Action2935()
		: base(2935)
	{
		Callback = GangDec.OnGetBuy;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("ItemId", actionParam.Get<int>("itemId"));
		writer.writeInt32("ItemNum", actionParam.Get<int>("itemNum"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// These three ints precede the list, so the count is the fourth int in the reply.
		actionResult["ItemId"] = reader.getInt();
		actionResult["ItemNum"] = reader.getInt();
		// The key "contribution" is lowercase, unlike the capitalised keys beside it.
		actionResult["contribution"] = reader.getInt();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["BagItemUuid"] = reader.readString();
			actionResult["FreePropNum"] = reader.getInt();
			actionResult["LimitPropNum"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["BagAddList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
