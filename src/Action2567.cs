/// <summary>
/// Decodes ApplyList for action 2567 and uses TeamDec.OnGetApplyList as Callback. The request
/// writes no fields.
/// </summary>
public class Action2567 : GameAction
{
	private ActionResult actionResult;

	public Action2567()
		: base(2567)
	{
		Callback = TeamDec.OnGetApplyList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["UserId"] = reader.getInt();
			actionResult["Name"] = reader.readString();
			actionResult["Level"] = reader.getShort();
			actionResult["IsOnline"] = reader.getByte();
			// ModeId is read as an unsigned short here, while the ApplyList in action 2550 reads
			// it as one byte, so the two record layouts are not interchangeable.
			actionResult["ModeId"] = reader.getUShort();
			reader.recordEnd();
			array[i] = actionResult;
		}
		this.actionResult["ApplyList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
