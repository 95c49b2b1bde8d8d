/*
 * Sends one named 32-bit role id and decodes no reply fields, so the handler gets an empty
 * ActionResult.
 */
using System;

//获取原来账号的充值转移信息
public class Action1035 : GameAction
{
	private ActionResult actionResult;

	public Action1035() : base(1035)
	{
		Callback = RechargeDec.OnGetOldRechargeTransfer;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		writer.writeInt32("OldRoleId", actionParam.Get<Int32>("oldRoleId"));
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
