/// <summary>
/// Action 2934 sends nothing and decodes an int-counted list of goods, each an int item id, an
/// unsigned short count and an int price, under GoodsList for GangDec.OnGetGoodsList.
/// </summary>
public class Action2934 : GameAction
{
	private ActionResult actionResult;

	public Action2934()
		: base(2934)
	{
		Callback = GangDec.OnGetGoodsList;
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
			// This local shadows the field only inside the loop; GoodsList is set on the field.
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["ItemId"] = reader.getInt();
			actionResult["ItemCount"] = reader.getUShort();
			actionResult["Price"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["GoodsList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
