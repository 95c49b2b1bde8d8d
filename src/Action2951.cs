/// <summary>
/// Asks how many resource packs the gang has left to hand out (GangEnc.GetResource).
/// </summary>
public class Action2951 : GameAction
{
	private ActionResult actionResult;

	public Action2951()
		: base(2951)
	{
		Callback = GangDec.OnGetResource;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	/// <summary>
	/// A short count, as in the one-click share reply (Action2952).
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["ResourceNum"] = reader.getShort();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
