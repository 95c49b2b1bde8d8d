/// <summary>
/// Decodes a server list of NPC placements for action 2543 and uses MapDec.OnAddProNpc as Callback.
/// No request payload is written.
/// </summary>
public class Action2543 : GameAction
{
	private ActionResult actionResult;

	public Action2543()
		: base(2543)
	{
		Callback = MapDec.OnAddProNpc;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// A one-byte count caps the list at 255 entries, and a zero count yields an empty NpcList.
		byte b = reader.getByte();
		ActionResult[] array = new ActionResult[b];
		for (int i = 0; i < b; i++)
		{
			ActionResult actionResult = new ActionResult();
			actionResult["TempId"] = reader.getUShort();
			actionResult["NpcId"] = reader.getUShort();
			actionResult["PosX"] = reader.getShort();
			actionResult["PosY"] = reader.getShort();
			array[i] = actionResult;
		}
		this.actionResult["NpcList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
