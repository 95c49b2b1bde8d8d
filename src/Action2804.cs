/// <summary>
/// Action 2804 sends a sell uuid and an int buy count, then reads a uuid string and four ints into
/// the result.
/// </summary>
public class Action2804 : GameAction
{
	private ActionResult actionResult;

	public Action2804()
		: base(2804)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("SellUUId", actionParam.Get<string>("sellUUId"));
		writer.writeInt32("BuyNum", actionParam.Get<int>("buyNum"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// The key is spelled "ItemUUid" here, unlike the "ItemUuid" and "ItemUUID" keys in other
		// actions, so readers of this result must use this exact spelling.
		actionResult["ItemUUid"] = reader.readString();
		actionResult["ItemId"] = reader.getInt();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
		actionResult["Xianbi"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
