/*
 * Sends the role-creation request as five binary fields and decodes the new role's identity,
 * currencies, home progress and related values into an ActionResult for the creation handler. The
 * response is read in a fixed order with mixed widths, so each reader call must keep the width the
 * server writes.
 */
using System.IO;

//创建角色
public class Action1003 : GameAction
{
	private ActionResult actionResult;

	public Action1003() : base(1003)
	{
		Callback = CreateRoleDec.OnCreateRole;
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		WriteBinary(writer, (BinaryWriter bw) =>
		{
			// The order is two single bytes, then a 32-bit id, then two length-prefixed strings.
			bw.Write(actionParam.Get<byte>("groupType"));

			bw.Write(actionParam.Get<byte>("gender"));

			bw.Write(actionParam.Get<int>("accountId"));

			bw.Write(actionParam.Get<string>("password"));

			bw.Write(actionParam.Get<string>("roleName"));

		});
	}

	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["RoleId"] = reader.getInt();

		actionResult["RoleName"] = reader.readString();

		actionResult["HomeCoin"] = reader.getInt();

		actionResult["XianStone"] = reader.getInt();

		actionResult["HomeLevel"] = reader.getInt();

		actionResult["HomeExp"] = reader.getInt();

		actionResult["LevelUpExp"] = reader.getInt();

		actionResult["GroupType"] = reader.getByte();

		actionResult["ModeId"] = reader.getInt();

		actionResult["RoleLv"] = reader.getShort();

		actionResult["Cert"] = reader.getInt();

		actionResult["EmailCnt"] = reader.getInt();

		actionResult["MoveSpeed"] = reader.getByte();

		actionResult["ClientUI"] = reader.getShort();

	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
