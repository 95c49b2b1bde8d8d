/// <summary>
/// Sends one UUID string and decodes the affected item's UUID, id, free count and limited count;
/// the layout is Action2540's reply with ItemUUID added in front.
/// </summary>
public class Action2541 : GameAction
{
	private ActionResult actionResult = null;

	public Action2541() : base(2541)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("UUID", actionParam.Get<string>("uUID"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["ItemUUID"] = reader.readString();
		this.actionResult["ItemId"] = reader.getInt();
		this.actionResult["FreeItemNum"] = reader.getInt();
		this.actionResult["LimitItemNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
