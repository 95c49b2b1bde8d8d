/*
 * Requests the current role's attribute sheet with an empty binary body and decodes a long
 * fixed-order reply. The reply holds base stats, five pairs of per-element strengthen and
 * resistance values, limits, levels and experience, names, a server timestamp, combat ratings and
 * a final power value. No callback is set, so the result is reachable only through GetResponseData
 * after decoding.
 */
using System.IO;

//获取角色信息
public class Action1011 : GameAction
{
	private ActionResult actionResult;

	public Action1011() : base(1011)
	{

	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
		// No fields are written into the binary body.
		WriteBinary(writer, (BinaryWriter bw) =>
		{
		});
	}

	/// <summary>
	/// The reads switch between 32-bit and 16-bit widths, so changing any one width shifts every
	/// later field.
	/// </summary>
	protected override void DecodePackage(NetReader reader)
	{
		actionResult = new ActionResult();

		actionResult["HP"] = reader.getInt();

		actionResult["MP"] = reader.getInt();

		actionResult["Dexterity"] = reader.getInt();

		actionResult["Speed"] = reader.getInt();

		actionResult["Attack"] = reader.getInt();

		actionResult["Defense"] = reader.getInt();

		actionResult["JinStrengthen"] = reader.getShort();

		actionResult["MuStrengthen"] = reader.getShort();

		actionResult["ShuiStrengthen"] = reader.getShort();

		actionResult["HuoStrengthen"] = reader.getShort();

		actionResult["TuStrengthen"] = reader.getShort();

		actionResult["JinResistance"] = reader.getShort();

		actionResult["MuResistance"] = reader.getShort();

		actionResult["ShuiResistance"] = reader.getShort();

		actionResult["HuoResistance"] = reader.getShort();

		actionResult["TuResistance"] = reader.getShort();

		actionResult["QiPo"] = reader.getShort();

		actionResult["HPLimit"] = reader.getInt();

		actionResult["MPLimit"] = reader.getInt();

		actionResult["HomeLv"] = reader.getShort();

		actionResult["HomeExp"] = reader.getInt();

		actionResult["RoleLv"] = reader.getShort();

		actionResult["RoleExp"] = reader.getInt();

		actionResult["RoleName"] = reader.readString();

		actionResult["FactionName"] = reader.readString();

		// Kept as the raw 64-bit value; no conversion to DateTime happens here.
		actionResult["ServerOpenDateTime"] = reader.getLong(); ///< 服务器开服时间

		actionResult["Hit"] = reader.getShort();

		actionResult["Dodge"] = reader.getShort();

		actionResult["Crit"] = reader.getShort();

		actionResult["Toughness"] = reader.getShort();

		actionResult["FengQiang"] = reader.getShort();

		actionResult["FengKang"] = reader.getShort();

		actionResult["VitalityValue"] = reader.getInt(); ///< 活力值
		actionResult["EvilValue"] = reader.getInt(); ///< 恶玄值

        actionResult["Power"] = reader.getInt(); //角色战力
    }

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
