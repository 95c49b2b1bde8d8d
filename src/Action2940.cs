/// <summary>
/// Action 2940 sends nothing and decodes an int-counted list of join applicants under ApplyList for
/// GangDec.OnGetApplyList. Each applicant has a uint id, a name, three unsigned shorts, a gender
/// byte and a long apply time.
/// </summary>
public class Action2940 : GameAction
{
	private ActionResult actionResult;

	public Action2940()
		: base(2940)
	{
		Callback = GangDec.OnGetApplyList;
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
			actionResult["UserId"] = reader.getUInt();
			actionResult["Name"] = reader.readString();
			actionResult["Level"] = reader.getUShort();
			actionResult["ArenaCup"] = reader.getUShort();
			// GroupId sits between ArenaCup and Gender; all three unsigned shorts must be read
			// before the byte.
			actionResult["GroupId"] = reader.getUShort();
			actionResult["Gender"] = reader.getByte();
			actionResult["ApplyTime"] = reader.getLong();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["ApplyList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
