/// <summary>
/// Meditation hall of the gang land (GangEnc.GetCalmHeart): minutes of seclusion used today and
/// the experience gained.
/// </summary>
public class Action2948 : GameAction
{
	private ActionResult actionResult;

	public Action2948()
		: base(2948)
	{
		Callback = GangDec.OnGetCalmHeart;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UseTime"] = reader.getUShort();
		actionResult["Exp"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
