/*
 * Sends an empty request and decodes the reply into a Capacity value plus a WarSpiritList array,
 * with WarSpiritDec.GetWarSpiritInfo registered as the callback.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

// warspirit
public class Action4050 : GameAction
{
    private ActionResult actionResult;

    public Action4050() : base(4050) { this.Callback = new Action<ActionResult>(WarSpiritDec.GetWarSpiritInfo); }
    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
        });
    }
    protected override void DecodePackage(NetReader reader)
    {
        this.actionResult = new ActionResult();
        actionResult["Capacity"] = reader.getUShort();

        // An int count of entries follows Capacity; zero gives an empty WarSpiritList.
        int length = reader.getInt();
        ActionResult[] animalList = new ActionResult[length];
        for (int i = 0; i < length; i++)
        {
            animalList[i] = new ActionResult();
            animalList[i]["id"] = reader.getUShort();
            animalList[i]["UUId"] = reader.readString();
            animalList[i]["isEquiped"] = reader.getByte();
            animalList[i]["Star"] = reader.getByte();
            animalList[i]["Type"] = reader.getByte();
            animalList[i]["Lv"] = reader.getUShort();
            animalList[i]["Exp"] = reader.getUShort();
            animalList[i]["Cost"] = reader.getUShort();
            animalList[i]["BaseType"] = reader.getByte();
            animalList[i]["BaseValue"] = reader.getUShort();
            // Each entry holds its own int-counted list of type and value pairs, stored as two
            // parallel arrays of equal length; with addLength 2, the reads go byte, ushort, byte,
            // ushort into AddType[0], AddValue[0], AddType[1], AddValue[1].
            int addLength = reader.getInt();
            byte[] _AddType = new byte[addLength];
            ushort[] _AddValue = new ushort[addLength];
            for(int j=0; j<addLength; j++)
            {
                _AddType[j] = reader.getByte();
                _AddValue[j] = reader.getUShort();
            }
            animalList[i]["AddType"] = _AddType;
            animalList[i]["AddValue"] = _AddValue;
            // Suit is read only after the whole pair list and ends the entry.
            animalList[i]["Suit"] = reader.readString();
        }
        actionResult["WarSpiritList"] = animalList;
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
