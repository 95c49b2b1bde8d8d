/*
 * Decodes the partner list: two float multipliers, then an int-counted list of partner records.
 * Each record goes through DecodePackageOnePattner in state-only mode, which reads the ID and an
 * activation byte and turns that byte into State. A Name string follows only for records whose
 * State isn't 0xFF. Action3020 and Action3021 reuse the same decoder to read one full record.
 */
using System.Net.Sockets;
using UnityEngine;


//3.伙伴列表查看
public class Action3022 : GameAction
{
    private ActionResult actionResult;

    public Action3022() : base((int)Actions.伙伴列表查看)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
    }

    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // Both multipliers are floats read before the count, so they must be consumed first.
        actionResult["PATTNER_EQUIP_VALUE_TIMES"] = reader.getFloat();  //伙伴装备鉴定强化倍数
        actionResult["PATTNER_EQUIP_INLAY_VALUE_TIMES"] = reader.getFloat();  //伙伴装备宝石强化倍数

        int lengthPattner = (int)reader.getInt();
        ActionResult[] arPattner = new ActionResult[lengthPattner];
        // order is declared outside the loop so its value carries across records. The first
        // partner with activation byte 2 gets State 0, the next gets 1, and so on.
        byte order = 0;
        for (int i = 0; i < lengthPattner; i++)
        {
            ActionResult subRecord = new ActionResult();
            reader.recordBegin();
            {
                DecodePackageOnePattner(subRecord, reader, ref order, true);
                // The Name string is read only for records whose State isn't 0xFF. For a 0xFF
                // record, the next bytes read belong to the following record.
                if ((byte)subRecord["State"] != (byte)0xFF)//0xff未激活
                    subRecord["Name"] = reader.readString();
            }
            reader.recordEnd();
            arPattner[i] = subRecord;
        }
        actionResult["PattnerList"] = arPattner;
    }

    /// <summary>
    /// Reads the ID and the activation byte. Byte 0 maps State to 0xFF, byte 1 maps it to 0xFE, and
    /// byte 2 maps it to the current order, which is then incremented. Example: activation bytes 2,
    /// 1, 2 give States 0, 0xFE, 1. When onlyState is false, seven stat ints and the
    /// Action2300.DecodePackageEquip block follow.
    /// </summary>
    internal static void DecodePackageOnePattner(ActionResult subRecord, NetReader reader, ref byte order, bool onlyState = false)
    {
        subRecord["ID"] = (int)reader.getInt();
        byte byteActive = reader.getByte();
        byte state = 0xFF;
        switch (byteActive)
        {
            case 0:
                state = 0xFF;
                break;
            case 1:
                state = 0xFE;
                break;
            case 2:
                state = order;
                break;
            default:
                // Any other byte trips Debug.Assert and leaves State at its initial 0xFF.
                Debug.Assert(false, "byteActive:" + byteActive.ToString());
                break;
        }
        subRecord["State"] = state;
        if (2 == byteActive)
            order++;//战斗排序

        // State-only mode stops here, so each list record carries no stats or equipment.
        if (onlyState)
            return;

        subRecord["lingli"] = reader.getInt();
        subRecord["xueqi"] = reader.getInt();
        subRecord["zhenqi"] = reader.getInt();
        subRecord["speed"] = reader.getInt();
        subRecord["attack"] = reader.getInt();
        subRecord["deffence"] = reader.getInt();
        subRecord["power"] = reader.getInt();

        Action2300.DecodePackageEquip(subRecord, reader);
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
