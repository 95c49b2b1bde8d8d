/*
 * Sends the user id, role id, password and a trailing zero byte, then decodes a reply whose shape
 * depends on the leading 16-bit port. A non-zero port means the reply holds only an address and a
 * role id. A zero port means the full role entry data follows in a fixed order. Callers must check
 * Port before reading other keys, because each branch fills a different set.
 */
using System;
using System.IO;

//登陆角色服务器
public class Action1014 : GameAction
{
	private ActionResult actionResult;

	public Action1014() : base(1014)
	{
		Callback = UserloginDec.OnLoginFairyRole;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			bw.Write(actionParam.Get<Int32>("userId"));

			bw.Write(actionParam.Get<Int32>("roleId"));

			bw.Write(actionParam.Get<string>("password"));

			// Every request body ends with a constant zero byte.
			bw.Write((byte) 0);

		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		UInt16 port = reader.getUShort();
		actionResult["Port"] = port;
		// Port is unsigned, so > 0 means any non-zero value: 8001 reads just Ip and RoleId, while
		// 0 reads from CrossServer onward.
		if (port > 0)
		{
			actionResult["Ip"] = reader.readString();
			actionResult["RoleId"] = reader.getInt();
		}
		else
		{
            actionResult["CrossServer"] = reader.getByte();

            actionResult["LingStone"] = reader.getInt();

			actionResult["XianStone"] = reader.getInt();

			actionResult["HomeCoin"] = reader.getInt();

			actionResult["HomeLevel"] = reader.getInt();

			actionResult["HomeExp"] = reader.getInt();

			actionResult["HomeLevelUpExp"] = reader.getInt();

            actionResult["GroupType"] = reader.getByte();

			actionResult["ModeId"] = reader.getInt();

			actionResult["RoleLv"] = reader.getUShort();

			actionResult["RoleId"] = reader.getInt();

			actionResult["RoleName"] = reader.readString();

			actionResult["MapX"] = reader.getInt();

			actionResult["MapY"] = reader.getInt();

			actionResult["MapId"] = reader.getShort();

			actionResult["ClientUI"] = reader.getShort();

			actionResult["MapType"] = reader.getByte();

			actionResult["MapUUID"] = reader.readString();

			actionResult["Cert"] = reader.getInt();

			actionResult["EmailCnt"] = reader.getShort();

			actionResult["MoveSpeed"] = reader.getByte();

			actionResult["ShareHome"] = reader.getInt();
		}
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
