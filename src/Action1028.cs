/*
 * Sends the same four-field binary body as Action1027: the account id and role id as unsigned
 * 32-bit values, each followed by a password string. Only the unsigned role id is decoded back,
 * for the confirm handler.
 */
using System;
using System.IO;

//确认删除角色
public class Action1028 : GameAction
{
	private ActionResult actionResult;

	public Action1028() : base(1028)
	{
		Callback = UserloginDec.OnConfiremRolePreDelete;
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
