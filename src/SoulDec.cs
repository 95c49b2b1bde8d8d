/*
 * Handlers for soul responses. Synthesis, decomposition, mounting, unmounting and transfer each
 * apply the server's changed item list to the GlobalHome bag, matching items by PropUUID rather
 * than by ItemId. Some of them also assign SoulEnergy or coin totals from the server. Apart from
 * synthesis, each then tells the Soul layer the outcome if it is open. OnGetFlyUpInfo additionally
 * refreshes the Role layer and rebuilds the soul grid from attribute ids.
 */
using UnityEngine;

public class SoulDec
{
    public static void OnGetSynthesizeSoul(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取命魂合成失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        // Both values are server totals that replace the local ones.
        global.HomeCoin = (int)actionResult["HomeCoin"];
        global.SoulEnergy = (int)actionResult["SoulEnergy"];
        ActionResult[] ChildrenResult = (ActionResult[])actionResult["PropList"];
        for (int freeIndex = 0; freeIndex < ChildrenResult.Length; freeIndex++)
            global.SetBagItemNum(ChildrenResult[freeIndex], "PropUUID", "", "FreePropNum", "LimitPropNum");
        // Unlike the other handlers here, synthesis only shows a message and calls no layer.
        GameBase.Msg("合成成功", "Synthesis successful");
    }

    /// <summary>
    /// 命魂分解
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetDecomposeSoul(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取命魂/碎片分解失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        global.SoulEnergy = (int)actionResult["SoulEnergy"];
        ActionResult[] childrenResult = (ActionResult[])actionResult["PropList"];
        for (int freeIndex = 0; freeIndex < childrenResult.Length; freeIndex++)
            global.SetBagItemNum(childrenResult[freeIndex], "PropUUID", "", "FreePropNum", "LimitPropNum");
        SoulLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul");
        if (controller != null)
            controller.DecomposeSuccess();
    }

    /// <summary>
    /// 安装命魂
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetMountSoul(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取安装命魂失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        // GridId and SoulId are read before the bag update and passed to MountSuccess afterwards.
        byte gridId = (byte)actionResult["GridId"];
        int soulId = (int)actionResult["SoulId"];
        ActionResult[] childrenResult = (ActionResult[])actionResult["PropList"];
        for (int freeIndex = 0; freeIndex < childrenResult.Length; freeIndex++)
            global.SetBagItemNum(childrenResult[freeIndex], "PropUUID", "", "FreePropNum", "LimitPropNum");
        SoulLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul");
        if (controller != null)
            controller.MountSuccess(soulId, gridId);
    }

    /// <summary>
    /// 卸载命魂
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetUnMountSoul(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取卸载命魂失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        byte gridId = (byte)actionResult["GridId"];
        ActionResult[] childrenResult = (ActionResult[])actionResult["PropList"];
        for (int freeIndex = 0; freeIndex < childrenResult.Length; freeIndex++)
            global.SetBagItemNum(childrenResult[freeIndex], "PropUUID", "", "FreePropNum", "LimitPropNum");
        SoulLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul");
        if (controller != null)
            controller.UnMountSuccess(gridId);
    }

    /// <summary>
    /// Ascension info. MeritsUpLv is unboxed as int and then narrowed to byte, so 260 would become
    /// 4.
    /// </summary>
    public static void OnGetFlyUpInfo(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取飞升信息失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        global.UpLv = (byte)(int)actionResult["MeritsUpLv"];
        global.Merits = ((int)actionResult["MeritsUpExp"]);
        global.SoulEnergy = (int)actionResult["SoulAttributeValue"];

        // At level 0 no layer is updated, but the values above are still stored.
        if (global.UpLv > 0)
        {
            RoleLayer roleLayer = GameEnvironment.GetInstance.GetSceneLayerController<RoleLayer>("Role");
            if (roleLayer != null)
                roleLayer.IntFlyInfo();
            SoulLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul");
            if (layer != null)
            {
                ActionResult[] SoulAttributeList = (ActionResult[])actionResult["SoulAttributeList"];
                // The array has ten slots, indexed by GridId - 1, so GridId must be 1 to 10 or the
                // store throws IndexOutOfRangeException. For example, GridId 3 fills index 2.
                // Slots missing from the list stay 0, and each attribute id is converted to a soul
                // item id before it is stored.
                int[] soulItemIds = new int[10];
                for (int i = 0; i < SoulAttributeList.Length; i++)
                {
                    int gridId = (byte)SoulAttributeList[i]["GridId"];
                    int SoulAttributeId = (int)SoulAttributeList[i]["SoulAttributeId"];
                    SoulAttributeId = SoulAttributeData.GetInstance.GetSoulItemId(SoulAttributeId);
                    soulItemIds[gridId - 1] = SoulAttributeId;
                }
                layer.UpdatePanle(soulItemIds);
            }
        }
    }

    public static void OnSoulTransfer(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取命魂转移失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        // add is read before the bag update and passed to the layer unchanged.
        byte add = (byte)actionResult["add"];
        ActionResult[] childrenResult = (ActionResult[])actionResult["PropList"];
        for (int freeIndex = 0; freeIndex < childrenResult.Length; freeIndex++)
            global.SetBagItemNum(childrenResult[freeIndex], "PropUUID", "", "FreePropNum", "LimitPropNum");
        // Xianshi is reduced locally by a fixed 100 rather than set from a server total.
        global.Xianshi -= 100;
        SoulLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SoulLayer>("Soul");
        if (layer != null)
            layer.OnTransSuccess(add);
    }
}
