/// <summary>
/// Sends a single byte taken from the payType parameter under action 2962, with GangDec.OnGetPray
/// as Callback, and decodes a BuffId with the resulting Contribution and LingShi values.
/// </summary>
public class Action2962 : GameAction
{
	private ActionResult actionResult;

	public Action2962()
		: base(2962)
	{
		Callback = GangDec.OnGetPray;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeByte("BuildTeamId", actionParam.Get<byte>("payType"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["BuffId"] = reader.getShort();
		actionResult["Contribution"] = reader.getInt();
		actionResult["LingShi"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
