/// <summary>
/// Sends a 32-bit user id and a one-byte job under action 2973, with GangDec.OnGetAppoint as
/// Callback, and decodes the same pair back, so the reply mirrors the request layout.
/// </summary>
public class Action2973 : GameAction
{
	private ActionResult actionResult;

	public Action2973()
		: base(2973)
	{
		Callback = GangDec.OnGetAppoint;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("UserId", actionParam.Get<int>("userId"));
		writer.writeByte("Job", actionParam.Get<byte>("job"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["UserId"] = reader.getInt();
		actionResult["Job"] = reader.getByte();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
