/*
 * Sends the same four fields as the role-deletion actions, followed by a target unsigned account
 * id and a target role name. Only a signed 32-bit role id is decoded, for the transfer handler.
 */
using System;
using System.IO;

//账号迁移服务器
public class Action1039 : GameAction
{
	private ActionResult actionResult;

	public Action1039() : base(1039)
	{
		Callback = UserloginDec.OnTransferRole;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<UInt32>("accountId"));

			bw.Write(actionParam.Get<string>("loginPwdMd5"));

			bw.Write(actionParam.Get<UInt32>("roleId"));

			bw.Write(actionParam.Get<string>("bankPwdMd5"));

			bw.Write(actionParam.Get<uint>("accountIdTarget"));

			bw.Write(actionParam.Get<string>("targetRoleName"));
		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["RoleId"] = reader.getInt();
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
