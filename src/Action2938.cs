/// <summary>
/// Action 2938 sends an int UserId and a byte Agree and reads both back in the same order and
/// widths, for GangDec.OnGetIsAccept.
/// </summary>
public class Action2938 : GameAction
{
	private ActionResult actionResult;

	public Action2938()
		: base(2938)
	{
		Callback = GangDec.OnGetIsAccept;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("UserId", actionParam.Get<int>("userId"));
		writer.writeByte("Agree", actionParam.Get<byte>("agree"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserId"] = reader.getInt();
		actionResult["Agree"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
