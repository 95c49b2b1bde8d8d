/*
 * Sends war spirit requests. Action 4051 covers several operations, chosen by the byte in Action,
 * and always carries two uuid fields. Single-spirit calls repeat the uuid in both fields, Devour
 * sends two spirits, and OnekeyDevour sends an empty second uuid. Info, capacity, Lingmai level
 * and Lingmai upgrade use 4050 and 4052 to 4054, each with its own WarSpiritDec handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class WarSpiritEnc
{

    /// <summary>
    /// 【4050】 获取战灵数据
    /// </summary>
    public static void GetWarSpiriInfo()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(4050, WarSpiritDec.GetWarSpiritInfo, dicAdd);
    }

    /// <summary>
    /// 【4051】 战灵操作-穿戴
    /// </summary>
    public static void Equip(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["Action"] = (byte)1;
        dicAdd["Uuid"] = uuid;
        dicAdd["Uuid2"] = uuid;

        Global.GetInstance.FairylandNet.Send(4051, WarSpiritDec.Operation, dicAdd);
    }

    /// <summary>
    /// 【4051】 战灵操作-卸下
    /// </summary>
    public static void Unequip(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["Action"] = (byte)1;
        dicAdd["Uuid"] = uuid;
        dicAdd["Uuid2"] = uuid;

        Global.GetInstance.FairylandNet.Send(4051, WarSpiritDec.Operation, dicAdd);
    }

    /// <summary>
    /// 【4051】 战灵操作-吞噬
    /// </summary>
    public static void Devour(string uuid1, string uuid2)
    {
        ActionParam dicAdd = new ActionParam();

        // Action 2 takes two spirits in order: uuid1 under Uuid and uuid2 under Uuid2.
        dicAdd["Action"] = (byte)2;
        dicAdd["Uuid"] = uuid1;
        dicAdd["Uuid2"] = uuid2;

        Global.GetInstance.FairylandNet.Send(4051, WarSpiritDec.Operation, dicAdd);
    }
    /// <summary>
    /// 【4051】 战灵操作-一键吞噬
    /// </summary>
    public static void OnekeyDevour(string uuid)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["Action"] = (byte)3;
        dicAdd["Uuid"] = uuid;
        // Action 3 names only one spirit, so Uuid2 is sent as an empty string, keeping both fields
        // present as in the other 4051 requests.
        dicAdd["Uuid2"] = String.Empty;

        Global.GetInstance.FairylandNet.Send(4051, WarSpiritDec.Operation, dicAdd);
    }


    /// <summary>
    /// 【4052】 战灵操作-容量扩充
    /// </summary>
    public static void pluscapacity()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(4052, WarSpiritDec.OnCapacityPlus, dicAdd);
    }

    /// <summary>
    /// 【4053】 战灵操作-灵脉等级
    /// </summary>
    public static void GetLingmaiLevel()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(4053, WarSpiritDec.OnGetLingmaiLevel, dicAdd);
    }

    /// <summary>
    /// 【4054】 战灵操作-灵脉升级
    /// </summary>
    public static void UpgradeLingmai(Byte num = 1)
    {
        ActionParam dicAdd = new ActionParam();

        // num defaults to 1, so a call with no argument asks for one upgrade step; larger values
        // are forwarded as given.
        dicAdd["num"] = num;
        Global.GetInstance.FairylandNet.Send(4054, WarSpiritDec.OnUpgradeLingmai, dicAdd);
    }

}
