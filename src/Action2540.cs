/// <summary>
/// Sends a building id, a position and a role id as named fields, and decodes an item id together
/// with its free and limited counts; no callback is registered here.
/// </summary>
public class Action2540 : GameAction
{
	private ActionResult actionResult = null;

	public Action2540() : base(2540)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("BuildingId", actionParam.Get<byte>("buildingId"));
		writer.writeInt32("PosX", actionParam.Get<int>("posX"));
		writer.writeInt32("PosY", actionParam.Get<int>("posY"));
		writer.writeInt32("RoleId", actionParam.Get<int>("roleId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		this.actionResult = new ActionResult();
		this.actionResult["ItemId"] = reader.getInt();
		this.actionResult["FreeItemNum"] = reader.getInt();
		this.actionResult["LimitItemNum"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
