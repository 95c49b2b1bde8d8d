/*
 * Uses the same four-field request body as Action1027 and Action1028: unsigned 32-bit account and
 * role ids, each followed by a password string. Only the unsigned role id is decoded from the
 * reply, for the cancel handler.
 */
using System;
using System.IO;

//请求取消删除
public class Action1029 : GameAction
{
	private ActionResult actionResult;

	public Action1029() : base(1029)
	{
        Callback = UserloginDec.OnCancelRolePreDelete;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<UInt32>("accountId"));

			bw.Write(actionParam.Get<string>("loginPwdMd5"));

			bw.Write(actionParam.Get<UInt32>("roleId"));

			bw.Write(actionParam.Get<string>("bankPwdMd5"));

		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["RoleId"] = reader.getUInt();

	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
