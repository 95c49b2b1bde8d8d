/*
 * Sends an unsigned account id and role id in a binary body. No callback is set, and the reply
 * decodes to an empty ActionResult.
 */
using System;
using System.IO;

//目标账号是否设置过二级密码
public class Action1041 : GameAction
{
	private ActionResult actionResult;

	public Action1041() : base(1041)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<UInt32>("accountId"));

			bw.Write(actionParam.Get<UInt32>("roleId"));
		});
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
