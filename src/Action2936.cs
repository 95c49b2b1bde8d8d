/// <summary>
/// Action 2936 sends a faction name and reads back the new faction id string and an int XianStone,
/// which go to GangDec.OnGetCreateGang.
/// </summary>
public class Action2936 : GameAction
{
	private ActionResult actionResult;

	public Action2936()
		: base(2936)
	{
		Callback = GangDec.OnGetCreateGang;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeString("FactionName", actionParam.Get<string>("factionName"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		actionResult["FactionId"] = reader.readString();
		actionResult["XianStone"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
