/// <summary>
/// Requests data for one role id under action 2950, with GangDec.OnGetShare as its Callback, and
/// decodes RoleId, a one-byte State and an unsigned 16-bit ResourceNum.
/// </summary>
public class Action2950 : GameAction
{
	private ActionResult actionResult;

	public Action2950()
		: base(2950)
	{
		Callback = GangDec.OnGetShare;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt64("RoleId", actionParam.Get<uint>("roleId"));
	}
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["RoleId"] = reader.getUInt();
		actionResult["State"] = reader.getByte();
		actionResult["ResourceNum"] = reader.getUShort();
	}
	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
