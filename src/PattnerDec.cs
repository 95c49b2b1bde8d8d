/*
 * Routes partner replies to the partner UI. Most handlers look up the open PartnerLayer, or the
 * equipment layer through PartnerLayer.GetSceneLayerControllerPattnerEquipment, and do nothing
 * when it is closed. OnGetList instead opens the Partner scene and fills it once loaded. Equipment
 * replies are parsed through EquipDec helpers before the layer is told which partner succeeded,
 * and disassembly and inlay also play a sound.
 */
using UnityEngine;

public class PattnerDec
{
    // 获得伙伴列表
    public static void OnGetList(ActionResult actionResult)
    {
        // The two equipment multipliers are static and set before the layer check, so they update
        // even when the scene still has to load.
        PattnerEquipmentLayer.PATTNER_EQUIP_VALUE_TIMES = (float)actionResult["PATTNER_EQUIP_VALUE_TIMES"];
        PattnerEquipmentLayer.PATTNER_EQUIP_INLAY_VALUE_TIMES = (float)actionResult["PATTNER_EQUIP_INLAY_VALUE_TIMES"];

        PartnerLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<PartnerLayer>("Partner");
        if (layer == null)
        {
            // A freshly loaded layer only gets SetPartnerList; UpdatePartnerInfo is called only on
            // a layer that was already open.
            GameEnvironment.GetInstance.LoadScene("Partner", false, false, (go) => {
                go.GetComponent<PartnerLayer>().SetPartnerList(actionResult);
            });
            return;
        }
        layer.SetPartnerList(actionResult);
        layer.UpdatePartnerInfo();
    }
    public static void OnGetOnePartner(ActionResult actionResult)
    {
        PartnerLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<PartnerLayer>("Partner");
        if (layer != null)
        {
            layer.OnGetOnePartner(actionResult);
        }
    }
    // 获得伙伴解锁
    public static void OnBuyUnlock(ActionResult actionResult)
    {
        PartnerLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<PartnerLayer>("Partner");
        if (layer != null)
        {
            layer.OnPartnerUnlock(actionResult);
        }
    }

    public static void OnFight(ActionResult actionResult)
    {
        byte pattnerID =  (byte)actionResult["ID"];
        bool isActive = (bool)actionResult["Active"];
        int order =  (int)actionResult["Order"];
       
        // State is rewritten in the reply before it is forwarded: active partners get their Order
        // as a byte and resting ones get 254, e.g. Order 3 gives State 3.
        actionResult["State"] = (byte)(isActive ? order : 254);
        PartnerLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<PartnerLayer>("Partner");
        if (layer != null)
        {
            if (isActive)
            {
                layer.OnPartnerFight(actionResult);
            }
            else
            {
                // Inactive replies go through OnRest, which looks the layer up again.
                OnRest(actionResult);
            }
        }
    }
    public static void OnRest(ActionResult actionResult)
    {
        PartnerLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<PartnerLayer>("Partner");
        if (layer != null)
        {
            layer.OnPartnerRest(actionResult);
        }
    }
    // 获得锻造结果
    public static void OnGetForging(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得锻造信息失败");
            return;
        }
        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null == layer)
        {
            return;
        }

        layer.OnForgeOk((int)actionResult["PattnerID"], (int)actionResult["EquipID"], (int)actionResult["HomeCoin"]);
    }
    // 获得重铸结果
    public static void OnGetRecast(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得重铸信息失败");
            return;
        }

        byte pattnerID = (byte)actionResult["ID"];
        // The recast result is parsed before the layer check, so parsing happens even when the
        // layer is closed.
        EquipmentInfo info =  EquipDec.RecvRecastResultTmp(actionResult, false);

        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null == layer)
        {
            return;
        }
        layer.RecastSuccess(pattnerID, info, true);

    }
    // 获得重铸保存结果
    public static void OnGetRecastSave(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得重铸保存信息失败");
            return;
        }

        int equipID = (int)actionResult["EquipID"];
        byte pattnerID = (byte)actionResult["ID"];

        // Non-positive ids carry no equipment and are ignored.
        if (equipID <= 0)
        {
            return;
        }

        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null == layer)
        {
            return;
        }
        // The saved stats are written into the layer's equipment of the same type as EquipID.
        EquipDec.RecvEquipmentInfo(layer.FindEquipByType(EquipData.GetInstance.GetEquipType((short)equipID)), actionResult, false);
        layer.RecastSave(pattnerID);

    }

    // 获取异常重铸保存
    public static void OnGetSaveRecast(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得异常保存重铸信息失败");
            return;
        }
        byte pattnerID = (byte)actionResult["ID"];

        //未有保存，没有数据
        if ((int)actionResult["EquipID"] == -1)
        {
            return;
        }
        // Parsed into a new EquipmentInfo rather than the layer's own item, and passed on with
        // false, unlike the fresh recast in OnGetRecast.
        EquipmentInfo info = new EquipmentInfo();
        EquipDec.RecvEquipmentInfo(info, actionResult, false);

        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null == layer)
        {
            return;
        }
        layer.RecastSuccess(pattnerID, info, false);

    }

    // 获得精炼结果
    public static void OnGetRefine(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得精炼信息失败");
            return;
        }
        // HomeCoin is updated even when the equipment layer is closed.
        Global.GetInstance.Fairyland.HomeCoin = (int)actionResult["HomeCoin"];

        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null != layer)
        {
            layer.RefineSuccess((byte)actionResult["ID"], (byte)actionResult["EquipRefineLv"]);
        }
    }
    public static void OnGetDisassemble(ActionResult actionResult)
    {
        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null == layer)
        {
            return;
        }

        layer.DisassembleSuccess();
        AudioManager.PlayAudio("Sound/Game/chaixie", false, null, 0);
    }
    // 获得镶嵌
    public static void OnGetSet(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得镶嵌信息失败");
            return;
        }
        PattnerEquipmentLayer layer = PartnerLayer.GetSceneLayerControllerPattnerEquipment();
        if (null == layer)
        {
            return;
        }
        // The int EquipID is narrowed to short to find its type, and the layer's equipment of that
        // type receives the inlay result.
        EquipmentInfo info = layer.FindEquipByType(EquipData.GetInstance.GetEquipType((short)(int)actionResult["EquipID"]));
        EquipDec.GetSetOk(actionResult, info, true);
        byte pattnerID = (byte)actionResult["ID"];

        layer.SetSuccess(pattnerID);
        AudioManager.PlayAudio("Sound/Game/xiangqian", false, null, 0);
    }

    //改名返回
    public static void OnChangeName(ActionResult actionResult)
    {
        PartnerLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<PartnerLayer>("Partner");
        if (layer != null)
        {
            layer.OnChangeName((byte)actionResult["ID"], (string)actionResult["Name"]);
        }
    }
}
