/// <summary>
/// Action 2802 sends five named fields describing one item listing and reads back three strings and
/// two ints, in the order shown.
/// </summary>
public class Action2802 : GameAction
{
	private ActionResult actionResult;

	public Action2802()
		: base(2802)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// Each value is looked up in actionParam under a lowercase key, while the wire name it is
		// written with is capitalised.
		writer.writeInt32("UserId", actionParam.Get<int>("userId"));
		writer.writeString("ItemUuid", actionParam.Get<string>("itemUuid"));
		writer.writeInt32("ItemId", actionParam.Get<int>("itemId"));
		writer.writeInt32("Num", actionParam.Get<int>("num"));
		writer.writeInt32("Price", actionParam.Get<int>("price"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["SellUUID"] = reader.readString();
		actionResult["Time"] = reader.readString();
		actionResult["ItemUUID"] = reader.readString();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
