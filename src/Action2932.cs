/// <summary>
/// Action 2932 sends an empty binary body and decodes an int-counted list whose entries each hold
/// only an int RoleId, stored under MemberIdList for GangDec.OnGetMemberIDList.
/// </summary>
public class Action2932 : GameAction
{
	private ActionResult actionResult;

	public Action2932()
		: base(2932)
	{
		Callback = GangDec.OnGetMemberIDList;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		base.WriteBinary(writer, delegate
		{
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();
		// A count of 0 gives an empty MemberIdList array.
		int num = reader.getInt();
		ActionResult[] array = new ActionResult[num];
		for (int i = 0; i < num; i++)
		{
			ActionResult actionResult = new ActionResult();
			reader.recordBegin();
			actionResult["RoleId"] = reader.getInt();
			reader.recordEnd();
			array[i] = actionResult;
		}
		actionResult["MemberIdList"] = array;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
