/// <summary>
/// Sends request 2108 with an empty body, decodes one byte into the State key, and is constructed
/// with BattleDec.OnBattleReview as its Callback.
/// </summary>
public class Action2108 : GameAction
{
	private ActionResult actionResult;

	public Action2108 ()
		: base (2108)
	{
		this.Callback = BattleDec.OnBattleReview;
	}

	protected override void SendParameter (NetWriter writer, ActionParam actionParam)
	{
		;
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["State"] = (byte)reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}


}
