/*
 * Sends a role id as the named Int32 field RoleId under action 1566. It then decodes a flat reply
 * of identity fields and a long run of combat stats for CreateRoleDec.OnViewPlayerAttr. There are
 * no lists; every field is a single value read in a fixed order.
 */
using UnityEngine;

public class Action1566 : GameAction
{
    ActionResult actionResult;
    public Action1566()
        : base(1566)
    {
        Callback = CreateRoleDec.OnViewPlayerAttr;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        writer.writeInt32("RoleId", actionParam.Get<int>("RoleId"));

    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();

        // ID is read as unsigned while the request's RoleId is a signed int, and ModelId and Lv
        // are single bytes.
        actionResult["ID"] = reader.getUInt();
        actionResult["Name"] = reader.readString();
        actionResult["ModelId"] = reader.getByte();
        actionResult["Lv"] = reader.getByte();
		actionResult["Power"] = reader.getInt();
		// Hp and Mp are unsigned 32-bit values, and every stat from Mana through Qipo is an
		// unsigned short. Adding or removing any field shifts every read after it.
		actionResult["Hp"] = reader.getUInt();
		actionResult["Mp"] = reader.getUInt();
		actionResult["Mana"] = reader.getUShort();
		actionResult["Speed"] = reader.getUShort();
		actionResult["Atk"] = reader.getUShort();
		actionResult["Def"] = reader.getUShort();
		actionResult["JinQiang"] = reader.getUShort();
		actionResult["JinKang"] = reader.getUShort();
		actionResult["MuQiang"] = reader.getUShort();
		actionResult["MuKang"] = reader.getUShort();
		actionResult["ShuiQiang"] = reader.getUShort();
		actionResult["ShuiKang"] = reader.getUShort();
		actionResult["HuoQiang"] = reader.getUShort();
		actionResult["HuoKang"] = reader.getUShort();
		actionResult["TuQiang"] = reader.getUShort();
		actionResult["TuKang"] = reader.getUShort();
		actionResult["MingZhong"] = reader.getUShort();
		actionResult["ShanBi"] = reader.getUShort();
		actionResult["BaoJi"] = reader.getUShort();
		actionResult["RenXing"] = reader.getUShort();
		actionResult["FengQiang"] = reader.getUShort();
		actionResult["FengKang"] = reader.getUShort();
		actionResult["Qipo"] = reader.getUShort();

    }

    public override ActionResult GetResponseData()
    {
        return this.actionResult;
    }

}
