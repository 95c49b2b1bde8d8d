/*
 * Sends the account id, loginPwdMd5, role id and bankPwdMd5 as a binary body. Decodes the unsigned
 * role id and a signed 32-bit seconds value stored under ConfirmDelSecs. Action1028 and Action1029
 * send the same body layout.
 */
using System;
using System.IO;

//请求删除角色
public class Action1027 : GameAction
{
	private ActionResult actionResult;

	public Action1027() : base(1027)
	{
		Callback = UserloginDec.OnSetRolePreDelete;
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

		actionResult["ConfirmDelSecs"] = reader.getInt();

	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
