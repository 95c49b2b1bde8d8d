
//获取充值转移信息
public class Action1034 : GameAction
{
	private ActionResult actionResult;

	public Action1034() : base(1034)
	{
		Callback = RechargeDec.OnGetRechargeTransferInfo;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		// The count is one byte, so there are at most 255 records; each holds an unsigned role id,
		// a name, a 64-bit time and a double-precision amount.
		int RoleList_count = reader.getByte();
		ActionResult[] RoleList_list = new ActionResult[RoleList_count];
		for(int i = 0; i < RoleList_count; i++)
		{
			ActionResult subResult = new ActionResult();
			reader.recordBegin();

			subResult["RoleId"] = reader.getUInt();

			subResult["RoleName"] = reader.readString();

			subResult["Dt"] = reader.getLong();

			subResult["PayMoney"] = reader.getDouble();

			reader.recordEnd();
			RoleList_list[i] = subResult;
		}
		// An empty array is stored when the count is zero, so the handler always finds the
		// RoleList key.
		actionResult["RoleList"] = RoleList_list;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
