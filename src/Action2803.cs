/// <summary>
/// Action 2803 sends one SellUUID string and reads back an item uuid string followed by three ints,
/// storing the uuid under the key "ItemUuid" spelled exactly that way.
/// </summary>
public class Action2803 : GameAction
{
	private ActionResult actionResult;

	public Action2803()
		: base(2803)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("SellUUID", actionParam.Get<string>("sellUUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ItemUuid"] = reader.readString();
		actionResult["ItemId"] = reader.getInt();
		actionResult["FreePropNum"] = reader.getInt();
		actionResult["LimitPropNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
