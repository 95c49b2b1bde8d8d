/// <summary>
/// Sends nothing under action 2965, with GangDec.OnGetExitDongTianFuDi as Callback, and decodes an
/// activity id under the key AcivityID plus a one-byte IsEffect flag.
/// </summary>
public class Action2965 : GameAction
{
	private ActionResult actionResult;

	public Action2965()
		: base(2965)
	{
		Callback = GangDec.OnGetExitDongTianFuDi;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["AcivityID"] = reader.getUShort();
		actionResult["IsEffect"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
