/*
 * Applies equipment-related server responses to the shared Fairyland home state: equipment list,
 * forging, soul transfer, refining, recasting, blessing, gem inlay, enchanting and disassembly.
 * Each handler logs and returns when the response is null, copies the response fields into the
 * held equipment, gems, coin and bag counts, and then tells the open Equipment or ZhuanHun scene
 * layer, if there is one. GetEquipList must add all equipment before it reads gems, because each
 * gem is attached through a lookup by equipment type. Recast previews fill a detached
 * EquipmentInfo, and only the save handler writes stats into the held equipment.
 */
using System;
using UnityEngine;

public class EquipDec
{
    /// <summary>
    /// 获得装备列表消息回应
    /// </summary>
    public static void OnGetEquipList(ActionResult actionResult)
    {
        // A null response means the request failed, so the method leaves local state unchanged.
        if (actionResult == null)
        {
            Debug.Log("获得装备列表失败");
            return;
        }
        var Ins = Global.GetInstance.Fairyland;
        // Clearing first makes the incoming list replace the held equipment instead of merging
        // with it.
        Ins.EquipClear();

        // The delegates bind the parser to the home's equipment store, and isPartner keeps its
        // default of false.
        GetEquipList(actionResult, (info) => { Ins.AddEquip(info); }, (t) => { return Ins.FindEquipByType(t); });
    }
    /// <summary>
    /// Parses EquipInfoList into new EquipmentInfo objects and passes each one to actAddEquip. It
    /// then parses SengokuList gems and attaches each gem to the equipment returned by
    /// funFindEquipByType for the gem's equipment type. The equipment loop must finish first, or
    /// the gem lookups find nothing. isPartner is passed only to gem level setting.
    /// </summary>
    internal static void GetEquipList(ActionResult actionResult, Action<EquipmentInfo> actAddEquip, Func<Byte, EquipmentInfo> funFindEquipByType, bool isPartner = false)
    {
        ActionResult[] equipList = (ActionResult[])actionResult["EquipInfoList"];
        for (int i = 0; i < equipList.Length; i++)
        {
            EquipmentInfo tempEquip = new EquipmentInfo();
            // EquipID is unboxed as int and then narrowed, because unboxing a boxed int straight
            // to Int16 would throw InvalidCastException. IDs above 32767 wrap to negative values.
            tempEquip.id = (Int16)((int)equipList[i]["EquipID"]);
            tempEquip.mana = (Int16)equipList[i]["Dexterity"];
            tempEquip.hp = (Int16)equipList[i]["HP"];
            tempEquip.mp = (Int16)equipList[i]["MP"];
            tempEquip.attack = (Int16)equipList[i]["Attack"];
            tempEquip.defence = (Int16)equipList[i]["Defense"];
            tempEquip.speed = (Int16)equipList[i]["Speed"];
            tempEquip.qipo = (Int16)equipList[i]["Qipo"];
            tempEquip.refineLv = (byte)equipList[i]["EquipRefineLv"];
            tempEquip.refineNum = (byte)equipList[i]["EquipRefineNum"];
            tempEquip.setLevel = (byte)equipList[i]["EquipInLaylv"];
            // The skill object is created only for a nonzero skill ID; otherwise skill keeps
            // whatever EquipmentInfo starts with.
            if ((int)equipList[i]["EquipOpeningSkillID"] != 0)
            {
                tempEquip.skill = new EquipSkillInfo();
                // FromBinary decodes the 64-bit value in the format produced by DateTime.ToBinary.
                tempEquip.skill.time = DateTime.FromBinary((long)equipList[i]["EquipOpeningTime"]);
                tempEquip.skill.id = (int)equipList[i]["EquipOpeningSkillID"];
            }
            //------附魔属性
            if ((UInt16)equipList[i]["DexterityEnchant"] > 0)
            {
                // Each of the five enchant stats is added only when its value is positive.
                // valueType codes 1 to 5 stand for Dexterity, HP, Attack, Defense and Speed, the
                // same codes OnGetEnchant uses. Narrowing UInt16 to short turns values above 32767
                // negative, so 40000 becomes -25536.
                EnchantingInfo info = new EnchantingInfo();
                info.value = (short)((UInt16)equipList[i]["DexterityEnchant"]);
                info.time = DateTime.FromBinary((long)equipList[i]["DexterityEnchantTime"]);
                info.valueType = 1;
                tempEquip.AddEnchanting(info);
            }
            if ((UInt16)equipList[i]["HPEnchant"] > 0)
            {
                EnchantingInfo info = new EnchantingInfo();
                info.value = (short)((UInt16)equipList[i]["HPEnchant"]);
                info.time = DateTime.FromBinary((long)equipList[i]["HPEnchantTime"]);
                info.valueType = 2;
                tempEquip.AddEnchanting(info);
            }
            if ((UInt16)equipList[i]["AttackEnchant"] > 0)
            {
                EnchantingInfo info = new EnchantingInfo();
                info.value = (short)((UInt16)equipList[i]["AttackEnchant"]);
                info.time = DateTime.FromBinary((long)equipList[i]["AttackEnchantTime"]);
                info.valueType = 3;
                tempEquip.AddEnchanting(info);
            }
            if ((UInt16)equipList[i]["DefenseEnchant"] > 0)
            {
                EnchantingInfo info = new EnchantingInfo();
                info.value = (short)((UInt16)equipList[i]["DefenseEnchant"]);
                info.time = DateTime.FromBinary((long)equipList[i]["DefenseEnchantTime"]);
                info.valueType = 4;
                tempEquip.AddEnchanting(info);
            }
            if ((UInt16)equipList[i]["SpeedEnchant"] > 0)
            {
                EnchantingInfo info = new EnchantingInfo();
                info.value = (short)((UInt16)equipList[i]["SpeedEnchant"]);
                info.time = DateTime.FromBinary((long)equipList[i]["SpeedEnchantTime"]);
                info.valueType = 5;
                tempEquip.AddEnchanting(info);
            }
            // The type is looked up from the ID, and the later gem lookups and every other handler
            // find equipment by this type.
            tempEquip.type = EquipData.GetInstance.GetEquipType(tempEquip.id);
            // Only the first petSkill slot is filled from the response.
            tempEquip.petSkill[0] = (Int16)equipList[i]["Skill"];

            actAddEquip(tempEquip);

        }
        //获取宝石列表
        ActionResult[] sengokuList = (ActionResult[])actionResult["SengokuList"];
        for (int j = 0; j < sengokuList.Length; j++)
        {
            SengokuInfo tempSengoku = new SengokuInfo();
            tempSengoku.uuid = (String)sengokuList[j]["ItemUUID"];
            tempSengoku.id = (Int32)sengokuList[j]["ItemId"];
            tempSengoku.equipType = (Byte)sengokuList[j]["EquipType"];
            // Level arrives as Int16 and is narrowed to a byte, so 3 stays 3 but 300 becomes 44.
            tempSengoku.setLevelAndValue((Byte)((Int16)sengokuList[j]["Level"]), isPartner);

            EquipmentInfo Equip = funFindEquipByType(tempSengoku.equipType);
            // A gem whose equipment type has no held equipment is dropped without notice.
            if (Equip != null) Equip.AddSengoku(tempSengoku);
        }
    }
    /// <summary>
    /// 获得锻造信息
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetForging(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得锻造信息失败");
            return;
        }
        GlobalHome home = Global.GetInstance.Fairyland;
        // The equipment is found by the type of the returned ID, and its id is then overwritten,
        // so forging can change the ID within the same slot type.
        Int16 equipId = (Int16)((int)actionResult["EquipID"]);
        EquipmentInfo Equip = home.FindEquipByType(EquipData.GetInstance.GetEquipType(equipId));
        if (Equip != null)
        {
            Equip.id = equipId;
            Equip.setLevel = (Byte)actionResult["EquipInlayLv"];
            // 删除宝石
            SengokuInfo Sengoku = Equip.FindEquipSengokuByUUID((String)actionResult["StoneUUID"]);
            if (Sengoku != null)
            {
                // A positive stoneLv sets the gem to that level, and zero removes the gem. A UUID
                // that matches no gem changes nothing.
                if ((Byte)actionResult["stoneLv"] > 0)
                {
                    // 设置宝石等级
                    Sengoku.setLevelAndValue((Byte)actionResult["stoneLv"], false);
                }
                else
                {
                    Equip.RemoveSengoku(Sengoku.uuid);
                }
            }
        }
        // Coin and bag counts are updated even when no equipment of that type is held.
        home.HomeCoin = (int)actionResult["HomeCoin"];
        ActionResult[] Children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < Children_1.Length; i++)
        {
            // Each child updates the bag entry keyed by its PropUUID with its free and limited
            // counts.
            home.SetBagItemNum(Children_1[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.ForgingSuccess();
        }
        // The sound plays whether or not the Equipment layer is open.
        AudioManager.PlayAudio("Sound/Game/duanzao");
    }
    public static void OnZhuanHun(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得转魂信息失败");
            return;
        }
        // All values are read before any state changes, and the keys must match the server's
        // spelling exactly.
        var euqipType = (byte)actionResult["euqipType"];
        var oldAtrribute = (byte)actionResult["oldAtrribute"];
        var newAtrribute = (byte)actionResult["newAtrribute"];
        var newValue = (Int16)actionResult["newValue"];
        // The bag entry is keyed here by ItemID with an empty UUID key, unlike the other handlers,
        // which use PropUUID.
        Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "", "ItemID", "FreePropNum", "LimitPropNum");
        ZhuanHunLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<ZhuanHunLayer>("ZhuanHun");
        if (controller != null)
        {
            controller.OnZhuanHunSuccess(euqipType, oldAtrribute, newAtrribute, newValue);
        }
    }

    /// <summary>
    /// This only forwards the preview value to the layer and changes no local state.
    /// </summary>
    public static void OnGetZhuanHun(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得转魂预览失败");
            return;
        }
        Int16 newValue = (Int16)actionResult["newValue"];
        ZhuanHunLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<ZhuanHunLayer>("ZhuanHun");
        if (controller != null)
        {
            controller.OnGetZhuanHunBack(newValue);
        }
    }
    /// <summary>
    /// 获得精炼信息
    /// </summary>
    /// <param name="actionResult"></param>
    public static void OnGetRefine(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得精炼信息失败");
            return;
        }

        var home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["HomeCoin"];
        ActionResult[] Children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < Children_1.Length; i++)
        {
            home.SetBagItemNum(Children_1[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }
        bool isRefineUp = false;
        // The equipment is assumed to exist, because its fields are read without a null check.
        EquipmentInfo Equip = home.FindEquipByType(EquipData.GetInstance.GetEquipType((Int16)((int)actionResult["EquipID"])));
        // A changed refine level means a level-up: the level and ID are replaced and the counter
        // resets. Otherwise the counter goes up. For example, held level 2 with count 3 and a
        // response of level 2 gives count 4, while a response of level 3 gives count 0 and
        // isRefineUp true.
        if (Equip.refineLv != (byte)actionResult["EquipRefineLv"])
        {
            Equip.refineLv = (byte)actionResult["EquipRefineLv"];
            Equip.id = (Int16)((int)actionResult["EquipID"]);
            Equip.refineNum = 0;
            isRefineUp = true;
        }
        else
        {
            Equip.refineNum += 1;
        }
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.RefineSuccess(isRefineUp);
        }
    }

    /// <summary>
    /// 重铸返回，不保存
    /// </summary>
    public static void OnGetRecast(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得重铸信息失败");
            return;
        }

        // The recast result goes into a new detached object, so the held equipment keeps its stats
        // until the save response arrives.
        var tempEquip = RecvRecastResultTmp(actionResult);
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.RecastSuccess(tempEquip, true);
        }
    }
    // 重铸返回，不保存
    public static EquipmentInfo RecvRecastResultTmp(ActionResult actionResult, bool hasSkill = true)
    {
        var home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["HomeCoin"];
        ActionResult[] Children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < Children_1.Length; i++)
        {
            home.SetBagItemNum(Children_1[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }
        // hasSkill decides whether the Skill field is read into petSkill[0].
        return RecvEquipmentInfo(new EquipmentInfo(), actionResult, hasSkill); ;
    }
    // 装备信息
    internal static EquipmentInfo RecvEquipmentInfo(EquipmentInfo tempEquip, ActionResult actionResult, bool hasSkill = true)
    {
        tempEquip.mana = (Int16)actionResult["Dexterity"];
        tempEquip.hp = (Int16)actionResult["HP"];
        tempEquip.mp = (Int16)actionResult["MP"];
        tempEquip.attack = (Int16)actionResult["Attack"];
        tempEquip.defence = (Int16)actionResult["Defense"];
        tempEquip.speed = (Int16)actionResult["Speed"];
        tempEquip.qipo = (Int16)actionResult["Qipo"];
        if (hasSkill)
        {
            tempEquip.petSkill[0] = (Int16)actionResult["Skill"];
        }
        return tempEquip;
    }
    /// <summary>
    /// 重铸保存
    /// </summary>
    public static void OnGetRecastSave(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得重铸保存信息失败");
            return;
        }

        Int32 equipId = (int)actionResult["EquipID"];
        // Any ID of zero or less is treated as nothing to save.
        if (equipId <= 0)
        {
            //没有数据返回，不予刷新
            return;
        }
        var tempEquip = Global.GetInstance.Fairyland.FindEquipByType(EquipData.GetInstance.GetEquipType((Int16)equipId));
        // The stats are written in place into the held equipment, so the return value is not
        // needed.
        RecvEquipmentInfo(tempEquip, actionResult);

        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.RecastSave();
        }
    }

    /// <summary>
    /// 获得开光返回
    /// </summary>
    public static void OnGetBlessed(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得开光信息失败");
            return;
        }

        var home = Global.GetInstance.Fairyland;
        // Coin and bag counts are updated before the equipment lookup.
        home.HomeCoin = (int)actionResult["HomeCoin"];
        ActionResult[] Children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < Children_1.Length; i++)
        {
            home.SetBagItemNum(Children_1[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
        }
        // The equipment is assumed to exist; its skill is replaced as a whole by a new skill
        // object.
        EquipmentInfo Equip = home.FindEquipByType(EquipData.GetInstance.GetEquipType((Int16)((int)actionResult["EquipID"])));
        EquipSkillInfo skill = new EquipSkillInfo();
        skill.time = DateTime.FromBinary((long)actionResult["EquipOpeningTime"]);
        skill.id = (int)actionResult["EquipOpeningSkillID"];
        Equip.skill = skill;
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.BlessedSuccess();
        }
    }
    /// <summary>
    /// 获得镶嵌返回
    /// </summary>
    public static void OnGetSet(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得镶嵌信息失败");
            return;
        }
        // The equipment is found by the type of the returned ID and then updated by GetSetOk.
        EquipmentInfo Equip = Global.GetInstance.Fairyland.FindEquipByType(EquipData.GetInstance.GetEquipType((Int16)((int)actionResult["EquipID"])));
        GetSetOk(actionResult, Equip);
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.SetSuccess();
        }
        AudioManager.PlayAudio("Sound/Game/xiangqian");
    }
    /// <summary>
    /// Reads the gem UUID from Children_1; when there are several children, only the last UUID is
    /// kept. Bag counts are updated only when isPartner is false, while coin is always updated. A
    /// gem already on the equipment goes up one level, and a new UUID creates a level 1 gem.
    /// </summary>
    internal static void GetSetOk(ActionResult actionResult, EquipmentInfo Equip, bool isPartner = false)
    {
        var home = Global.GetInstance.Fairyland;
        home.HomeCoin = (int)actionResult["HomeCoin"];
        string id = string.Empty;
        ActionResult[] Children_1 = (ActionResult[])actionResult["Children_1"];
        for (int i = 0; i < Children_1.Length; i++)
        {
            // 宝石
            if (!isPartner)
            {
                home.SetBagItemNum(Children_1[i], "PropUUID", "", "FreePropNum", "LimitPropNum");
            }
            id = (String)Children_1[i]["PropUUID"];
        }
        SengokuInfo tempSengoku = Equip.FindEquipSengokuByUUID(id);
        // The inlay level is taken from the response whether the gem is new or upgraded.
        Equip.setLevel = (Byte)actionResult["EquipInlayLv"];
        if (tempSengoku != null)
        {
            // 设置宝石等级
            tempSengoku.setLevelAndValue((Byte)(tempSengoku.level + 1), isPartner);
        }
        else
        {
            // 新镶宝石
            var inUseSengoku = new SengokuInfo();
            inUseSengoku.uuid = id;
            // The numeric gem ID is parsed from the UUID string, and Int32.Parse throws
            // FormatException if the string is not a number.
            inUseSengoku.id = Int32.Parse(id);
            inUseSengoku.setLevelAndValue(1, isPartner);
            Equip.AddSengoku(inUseSengoku);
        }
    }
    /// <summary>
    /// 获得附魔返回
    /// </summary>
    public static void OnGetEnchant(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得附魔信息失败");
            return;
        }

        GlobalHome home = Global.GetInstance.Fairyland;
        // Bag counts are read from the top-level response here, not from a child list.
        home.SetBagItemNum(actionResult, "PropUUID", "", "FreePropNum", "LimitPropNum");
        EquipmentInfo Equip = home.FindEquipByType(EquipData.GetInstance.GetEquipType((Int16)((int)actionResult["EquipID"])));
        // Clearing before re-adding means that any enchantment missing from the response, or
        // carrying a value of zero or less, is removed from the equipment.
        Equip.EnchantingClear();
        //------附魔属性
        if ((Int16)actionResult["Dexterity"] > 0)
        {
            EnchantingInfo info = new EnchantingInfo();
            info.value = (Int16)actionResult["Dexterity"];
            info.time = DateTime.FromBinary((long)actionResult["DexterityTime"]);
            info.valueType = 1;
            Equip.AddEnchanting(info);
        }
        if ((Int16)actionResult["HP"] > 0)
        {
            EnchantingInfo info = new EnchantingInfo();
            info.value = (Int16)actionResult["HP"];
            // The time keys, such as HPTIme and SpeedTIme, must match the response exactly, and
            // they differ from the keys used by GetEquipList.
            info.time = DateTime.FromBinary((long)actionResult["HPTIme"]);
            info.valueType = 2;
            Equip.AddEnchanting(info);
        }
        if ((Int16)actionResult["Attack"] > 0)
        {
            EnchantingInfo info = new EnchantingInfo();
            info.value = (Int16)actionResult["Attack"];
            info.time = DateTime.FromBinary((long)actionResult["AttackTime"]);
            info.valueType = 3;
            Equip.AddEnchanting(info);
        }
        if ((Int16)actionResult["Defense"] > 0)
        {
            EnchantingInfo info = new EnchantingInfo();
            info.value = (Int16)actionResult["Defense"];
            info.time = DateTime.FromBinary((long)actionResult["DefenseTime"]);
            info.valueType = 4;
            Equip.AddEnchanting(info);
        }
        if ((Int16)actionResult["Speed"] > 0)
        {
            EnchantingInfo info = new EnchantingInfo();
            info.value = (Int16)actionResult["Speed"];
            info.time = DateTime.FromBinary((long)actionResult["SpeedTIme"]);
            info.valueType = 5;
            Equip.AddEnchanting(info);
        }
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.EnchantingSuccess();
        }
    }
    /// <summary>
    /// 获得拆卸返回
    /// </summary>
    public static void OnGetDisassemble(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得拆卸信息失败");
            return;
        }

        // Disassembly changes no local state here; it only notifies the layer and plays a sound.
        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.DisassembleSuccess();
        }
        AudioManager.PlayAudio("Sound/Game/chaixie");
    }

    #region 异常关闭界面的保存重铸
    /// <summary>
    /// 异常关闭界面保存
    /// </summary>
    public static void OnGetSaveRecast(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获得异常保存重铸信息失败");
            return;
        }

        // Only -1 means there is no data, unlike OnGetRecastSave, which rejects every value of
        // zero or less, so an ID of 0 goes on here.
        Int32 equipId = (int)actionResult["EquipID"];
        if (equipId == -1)
        {
            //没有数据返回，不予刷新
            return;
        }

        // The stats go to the layer as an unsaved recast result, which is why the flag passed is
        // false instead of true.
        var tempEquip = new EquipmentInfo();// 避免破坏装备原有信息
        RecvEquipmentInfo(tempEquip, actionResult);

        EquipmentLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<EquipmentLayer>("Equipment");
        if (controller != null)
        {
            controller.RecastSuccess(tempEquip, false);
        }
    }
    #endregion
}
