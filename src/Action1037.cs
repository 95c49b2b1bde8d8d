
//Buff死亡扣经验
public class Action1037 : GameAction
{
	private ActionResult actionResult;

	public Action1037() : base(1037)
	{
		Callback = CreateRoleDec.OnDeathLostExp;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// A 32-bit amount is followed by a flag kept as a raw byte rather than converted to bool;
		// the request has no body.
		actionResult["Exp"] = reader.getInt();

		actionResult["IsNoLost"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
