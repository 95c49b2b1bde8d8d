/// <summary>
/// Sends nothing under action 2970, with GangDec.OnGetShakeNum as Callback, and decodes an unsigned
/// 16-bit ShakenTimes count followed by two 32-bit values, XianBi2nd and Diamond2nd.
/// </summary>
public class Action2970 : GameAction
{
	private ActionResult actionResult;

	public Action2970()
		: base(2970)
	{
		Callback = GangDec.OnGetShakeNum;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ShakenTimes"] = reader.getUShort();
		actionResult["XianBi2nd"] = reader.getInt();
		actionResult["Diamond2nd"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
