/// <summary>
/// Sends nothing under action 2952, with GangDec.OnGetOnceShare as Callback, and decodes a
/// ResourceNum followed by a counted list of role ids.
/// </summary>
public class Action2952 : GameAction
{
	private ActionResult actionResult;

	public Action2952()
		: base(2952)
	{
		Callback = GangDec.OnGetOnceShare;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// ResourceNum comes before the list count on the wire, so these two reads cannot swap
		// places.
		actionResult["ResourceNum"] = reader.getShort();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getUInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["RoleIdList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
