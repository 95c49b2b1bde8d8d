/*
 * Applies war spirit and lingmai replies to client state and to any open panel. A full list reply
 * clears the stored war spirits, sets capacity and adds each entry, then refreshes WarSpiritLayer.
 * A single-operation reply builds one WarSpirit and passes it to UpdateWarSpirit with the action
 * code, a removal list and a bonus. The lingmai replies only reach LingmaiLayer when it is open.
 */
using System;
using UnityEngine;

public class WarSpiritDec {
    public static void GetWarSpiritInfo(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("获取战灵信息失败");
            return;
        }
        GlobalHome homeIns = Global.GetInstance.Fairyland;
        // The store is reset before adding, so the reply replaces the earlier list instead of
        // merging into it.
        Global.GetInstance.Fairyland.ResetWarSpiritData();
        // Capacity is unboxed as UInt16, so the reply must hold exactly that type.
        homeIns.WarSpiritCapacityMAX = (UInt16)actionResult["Capacity"];
        ActionResult[] originarr = (ActionResult[])actionResult["WarSpiritList"];
        for (int i = 0; i < originarr.Length; i++) {
            WarSpirit warspirit = new WarSpirit();
            warspirit.id = (UInt16)originarr[i]["Id"];
            warspirit.uuid = (string)originarr[i]["UUId"];
            // Only the byte 1 counts as equipped; any other value means not equipped.
            warspirit.isEquiped = ((Byte)originarr[i]["isEquiped"] == 1);
            warspirit.star = (byte)originarr[i]["Star"];
            warspirit.type = (byte)originarr[i]["Type"];
            warspirit.lv = (UInt16)originarr[i]["Lv"];
            warspirit.exp = (UInt16)originarr[i]["Exp"];
            warspirit.cost = (UInt16)originarr[i]["Cost"];
            warspirit.baseType = (byte)originarr[i]["BaseType"];
            warspirit.baseValue = (UInt16)originarr[i]["BaseValue"];
            // AddType and AddValue are kept as the two arrays received, without any length check.
            warspirit.addType = (byte[])originarr[i]["AddType"];
            warspirit.addValue = (UInt16[])originarr[i]["AddValue"];
            warspirit.suit = (string)originarr[i]["Suit"];
            Global.GetInstance.Fairyland.AddWarSpirit(warspirit);
        }
        // The panel refreshes only if it is open; otherwise the data waits in Fairyland.
        WarSpiritLayer viewpanel = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer");
        if (viewpanel != null) {
            viewpanel.UpdatePanle();
        }
    }

    /// <summary>
    /// With no null check, a null reply throws on the first field read.
    /// </summary>
    public static void OnCapacityPlus(ActionResult actionResult) {
        GlobalHome homeIns = Global.GetInstance.Fairyland;
        homeIns.WarSpiritCapacityMAX = (UInt16)actionResult["Capacity"];
        WarSpiritLayer viewpanel = GameEnvironment.GetInstance.GetSceneLayerController<WarSpiritLayer>("WarSpiritLayer");
        if (viewpanel != null) {
            viewpanel.UpdateCapacity();
        }

    }

    public static void Operation(ActionResult actionResult) {
        if (actionResult == null) {
            Debug.Log("获取战灵信息失败");
            return;
        }
        // The action code is passed unchanged, and UpdateWarSpirit decides how to apply the
        // spirit, the removal list and the bonus.
        byte action = (byte)actionResult["Action"];
        WarSpirit warsp = new WarSpirit();
        warsp.id = (UInt16)actionResult["Id"];
        warsp.uuid = (string)actionResult["UUId"];
        warsp.isEquiped = ((Byte)actionResult["isEquiped"] == 1);
        warsp.star = (byte)actionResult["Star"];
        warsp.type = (byte)actionResult["Type"];
        warsp.lv = (UInt16)actionResult["Lv"];
        warsp.exp = (UInt16)actionResult["Exp"];
        warsp.cost = (UInt16)actionResult["Cost"];
        warsp.baseType = (byte)actionResult["BaseType"];
        warsp.baseValue = (UInt16)actionResult["BaseValue"];
        warsp.addType = (byte[])actionResult["AddType"];
        warsp.addValue = (UInt16[])actionResult["AddValue"];
        warsp.suit = (string)actionResult["Suit"];
        string[] array = (string[])actionResult["RemoveList"];
        byte bonus = (byte)actionResult["Bonus"];
        Global.GetInstance.Fairyland.UpdateWarSpirit(warsp, action, array, bonus);
    }

    public static void OnGetLingmaiLevel(ActionResult actionResult) {
        LingmaiLayer lingmaiLayer = GameEnvironment.GetInstance.GetSceneLayerController<LingmaiLayer>("LingMai");
        if (lingmaiLayer != null) {
            // Level and Success arrive as bytes and are forwarded only when the LingMai layer is
            // open.
            lingmaiLayer.OnUpdateLingmaiLevel((byte)actionResult["Level"]);
        }
    }

    public static void OnUpgradeLingmai(ActionResult actionResult) {
        LingmaiLayer lingmaiLayer = GameEnvironment.GetInstance.GetSceneLayerController<LingmaiLayer>("LingMai");
        if (lingmaiLayer != null) {
            lingmaiLayer.OnUpgradeResult((byte)actionResult["Success"]);
        }
    }
}
