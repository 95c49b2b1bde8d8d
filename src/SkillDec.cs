/*
 * Handlers for skill-related server responses. Each one reads typed fields out of an ActionResult
 * and writes them into the shared GlobalHome held by Global.GetInstance.Fairyland. It then calls a
 * refresh method on the matching scene layer (Skill, SkillPlanLayer, Pet or Kid), but only when
 * that layer is currently available. OnGetSkillList rebuilds the skill collections from scratch.
 * The upgrade handlers later find an entry by type or by its previous id and overwrite its id in
 * place, so they expect the list to have been loaded first. Several handlers also show a bilingual
 * message, and the upgrades play a sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillDec
{
    /// <summary>
    /// Loads the full skill snapshot. Each collection is cleared before it is refilled, so a
    /// repeated response replaces the old entries instead of appending to them. The InnerList,
    /// SectList and ResearchList arrays are read without a null check, so the response must carry
    /// all three, even if some are empty.
    /// </summary>
    public static void OnGetSkillList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取技能列表失败");
            return;
        }
        UserloginDec.CallBackMessageAction();
        GlobalHome global = Global.GetInstance.Fairyland;
        global.InnerClear();
        ActionResult[] innerList = (ActionResult[])actionResult["InnerList"];
        for (int i = 0; i < innerList.Length; i++)
        {
            HomeSkill skillData = new HomeSkill();
            skillData.id = (int)innerList[i]["XinfaId"];
            global.AddInner(skillData);
        }
        // The limit is unboxed as ushort, and that must be the boxed type or the cast throws. It
        // is then narrowed to byte without a check, so 300 would become 44.
        global.SkillDressLimit = (byte)(ushort)actionResult["ZhaoshiLimit"];
        global.SectClear();
        ActionResult[] sectList = (ActionResult[])actionResult["SectList"];
        for (int i = 0; i < sectList.Length; i++)
        {
            HomeSkill skillData = new HomeSkill();
            skillData.id = (int)sectList[i]["ZhaoshiId"];
            skillData.isOnState = (bool)sectList[i]["IsDress"];
            global.AddSect(skillData);
        }
        // Sorting happens once, after every sect entry has been added, not on each insert.
        global.SortSectList();
        global.PracticeClear();
        ActionResult[] practiceList = (ActionResult[])actionResult["ResearchList"];
        for (int i = 0; i < practiceList.Length; i++)
        {
            HomeSkill skillData = new HomeSkill();
            skillData.id = (int)practiceList[i]["TrainingId"];
            skillData.practiceExp = (int)practiceList[i]["Exp"];
            skillData.isOnState = (bool)practiceList[i]["IsTraining"];
            skillData.endTime = (DateTime)practiceList[i]["EndTime"];
            global.AddPractice(skillData);
        }
        global.TraingTimes = (short)actionResult["TrainingTimes"];
        global.SpeedDown = (bool)actionResult["SpeedDown"];
        // Auxiliary skills arrive as three separate id fields in the order LiandanId, CookId,
        // DrawId. An id of zero or below adds nothing, so the collection ends up with zero to
        // three entries.
        global.ClearAuxiliary();
        int skillId = 0;
        skillId = (int)actionResult["LiandanId"];
        if (skillId > 0)
        {
            HomeSkill skillData = new HomeSkill();
            skillData.id = skillId;
            global.AddAuxiliary(skillData);
        }
        skillId = (int)actionResult["CookId"];
        if (skillId > 0)
        {
            HomeSkill skillData = new HomeSkill();
            skillData.id = skillId;
            global.AddAuxiliary(skillData);
        }
        skillId = (int)actionResult["DrawId"];
        if (skillId > 0)
        {
            HomeSkill skillData = new HomeSkill();
            skillData.id = skillId;
            global.AddAuxiliary(skillData);
        }
        // The lookup returns null when the Skill scene is not open. The data above is stored
        // either way.
        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.UpateSkillPanel();
    }
    /// <summary>
    /// Inner-skill upgrade. The entry whose type matches the type of the new XinfaId is found and
    /// given the new id, so only its id changes. If no entry matches, only the coin total changes.
    /// </summary>
    public static void OnGetInnerUp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取心法升级信息失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        HomeSkill skillData = global.FindInnerByType(InnerData.GetInstance.GetType((int)actionResult["XinfaId"]));
        if (skillData != null)
        {
            skillData.id = (int)actionResult["XinfaId"];
        }
        // Xianbi is the server's new total, so it is assigned rather than subtracted.
        global.HomeCoin = (int)actionResult["Xianbi"];
        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.InnerUpSuccess();
        // Whatever is playing under 11 is stopped first, then the upgrade sound starts under the
        // same value.
        AudioManager.StopAudio(11);
        AudioManager.PlayAudio("Sound/Game/shengxing", false, null, 11);
    }
    /// <summary>
    /// Does the same update as OnGetInnerUp, but a null response returns without logging. The sound
    /// also starts without first stopping what is playing under 11.
    /// </summary>
    public static void OnInnerTransfer(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        HomeSkill skillData = global.FindInnerByType(InnerData.GetInstance.GetType((int)actionResult["XinfaId"]));
        if (skillData != null)
        {
            skillData.id = (int)actionResult["XinfaId"];
        }
        global.HomeCoin = (int)actionResult["Xianbi"];
        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.OnInnerTransferSuccess();
        AudioManager.PlayAudio("Sound/Game/shengxing", false, null, 11);
    }
    /// <summary>
    /// Replaces the whole plan list with the one the server returns. The cast requires the field to
    /// hold a List&lt;List&lt;int&gt;&gt;.
    /// </summary>
    public static void OnSaveSkillPlan(ActionResult obj)
    {
        Global.GetInstance.Fairyland.RoleAutoSkillIdList = (List<List<int>>)obj["SkillPlanList"];
        GameBase.Msg("方案保存成功", "The scheme has been saved successfully");
        SkillPlanLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillPlanLayer>("SkillPlanLayer");
        if (controller != null)
            controller.OnSaveSkillPlan();
    }
    public static void OnActiveSkillPlan(ActionResult obj)
    {
        GameBase.Msg(114);
        SkillPlanLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillPlanLayer>("SkillPlanLayer");
        if (controller != null)
            controller.OnActiveSkillPlan();
    }
    public static void OnUnlockSkillPlan(ActionResult obj)
    {
        GameBase.Msg("解锁成功", "Unlocked successfully");
        SkillPlanLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillPlanLayer>("SkillPlanLayer");
        if (controller != null)
            controller.OnUnlockSkillPlan();
    }
    /// <summary>
    /// The active index and the plan list are both replaced before the layer refresh, so
    /// UpdatePlans sees a matching pair.
    /// </summary>
    public static void OnGetSkillPlan(ActionResult obj)
    {
        Global.GetInstance.Fairyland.RoleAutoListIndex = (byte)obj["ActivePlanIndex"];
        Global.GetInstance.Fairyland.RoleAutoSkillIdList = (List<List<int>>)obj["SkillPlanList"];
        Debug.Log("获得技能方案列表");
        SkillPlanLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillPlanLayer>("SkillPlanLayer");
        if (controller != null)
            controller.UpdatePlans(true);
    }
    /// <summary>
    /// Sect-move upgrade. The code looks up the entry whose id is one less than the new one. For
    /// ZhaoshiId 1005 it finds the entry with id 1004 and sets it to 1005.
    /// </summary>
    public static void OnGetSectUp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取门派招式升级信息失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        HomeSkill skillData = global.FindSectByID((int)actionResult["ZhaoshiId"] - 1);
        if (skillData != null)
        {
            skillData.id = (int)actionResult["ZhaoshiId"];
            // Every occurrence of the old id in every saved plan is rewritten to the new id, and
            // null plans are skipped. For example, the plan [1004, 2001] becomes [1005, 2001].
            // This only runs when the sect entry was found.
            for (int i = 0; i < global.RoleAutoSkillIdList.Count; i++)
            {
                List<int> planSkills = global.RoleAutoSkillIdList[i];
                if (planSkills == null)
                    continue;
                for (int j = 0; j < planSkills.Count; j++)
                {
                    if(planSkills[j] == ((int)actionResult["ZhaoshiId"] - 1))
                    {
                        planSkills[j] = ((int)actionResult["ZhaoshiId"]);
                    }
                }
            }
        }
        global.HomeCoin = (int)actionResult["Xianbi"];
        // Children_1 lists the changed bag items, keyed by ItemId, and each is applied with its
        // free and limited counts.
        ActionResult[] childrenResult = (ActionResult[])actionResult["Children_1"];

        for (int freeIndex = 0; freeIndex < childrenResult.Length; freeIndex++)
            global.SetBagItemNum(childrenResult[freeIndex], "", "ItemId", "FreePropNum", "LimitPropNum");

        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.SectUpSuccess();
        AudioManager.StopAudio(11);
        AudioManager.PlayAudio("Sound/Game/shengxing", false, null, 11);
    }
    /// <summary>
    /// Practice upgrade. The old id and exp are captured before they are overwritten so the gained
    /// exp can be reported.
    /// </summary>
    public static void OnGetPracticeUp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取修炼技能学习的信息失败");
            return;
        }
        GlobalHome global = Global.GetInstance.Fairyland;
        HomeSkill skillData = global.FindPracticeByType(ResearchData.GetInstance.GetType((int)actionResult["TrainingId"]));
        if (skillData != null)
        {
            int oldSkillId = skillData.id;
            int oldSkillExp = skillData.practiceExp;

            skillData.id = (int)actionResult["TrainingId"];
            skillData.practiceExp = (int)actionResult["exp"];
            int upExp = 0;
            // A higher id means a level was crossed. The gain is then what was still missing at
            // the old level plus the exp held at the new level: with GetUpExp(old) at 100, old exp
            // 80 and new exp 30, the gain is 100 - 80 + 30 = 50. Otherwise the gain is the plain
            // difference, so going from 30 to 55 gives 25.
            if (oldSkillId < skillData.id)
            {
                upExp = ResearchData.GetInstance.GetUpExp(oldSkillId) - oldSkillExp + skillData.practiceExp;
            }
            else
            {
                upExp = skillData.practiceExp - oldSkillExp;
            }
            GameBase.Msg(string.Format("本次学习获得{0}经验", upExp), string.Format("Gained {0} cultivation experience", upExp));
        }

        global.HomeCoin = (int)actionResult["Xianbi"];
        global.TraingTimes = (short)actionResult["TraingTimes"];
        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.PracticeUpSuccess();
    }
    /// <summary>
    /// Breakthrough overwrites the id, exp and end time of the practice entry of the same type. It
    /// changes no coin or counter totals.
    /// </summary>
    public static void OnBreakPractice(ActionResult actionResult)
    {
        GlobalHome global = Global.GetInstance.Fairyland;
        HomeSkill skillData = global.FindPracticeByType(ResearchData.GetInstance.GetType((int)actionResult["TrainingId"]));
        if (skillData != null)
        {
            skillData.id = (int)actionResult["TrainingId"];
            skillData.practiceExp = (int)actionResult["exp"];
            skillData.endTime = (DateTime)actionResult["EndTime"];
            GameBase.Msg("修炼突破成功", "Successful cultivation breakthrough");
        }

        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.PracticeUpSuccess();
    }
    /// <summary>
    /// This response carries no data to store, so the handler only tells the layer.
    /// </summary>
    public static void OnGetSetMainPractice(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取设定为主修练技能信息失败");
            return;
        }
        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.SetMainPracticeSuccess();
    }
    /// <summary>
    /// An empty or missing uuid means the change applies to the player's own SpeedDown flag and the
    /// Skill layer. Otherwise the result goes to the Pet layer if it is open, or else to the Kid
    /// layer, and GlobalHome is not touched.
    /// </summary>
    public static void OnSetSpeedDown(ActionResult actionResult)
    {
        string uuid = (string)actionResult["uuid"];
        bool speed = (bool)actionResult["SpeedDown"];
        if (string.IsNullOrEmpty(uuid))
        {
            Global.GetInstance.Fairyland.SpeedDown = speed;
            SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
            if (controller != null)
                controller.OnSpeedDownSuccess();
        }
        else
        {
            PetLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<PetLayer>("Pet");
            if (controller != null)
                controller.OnSpeedDownSuccess(speed);
            else
            {
                KidLayer controller1 = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
                if (controller1 != null)
                {
                    controller1.OnSpeedDownSuccess(speed);
                }

            }
        }

    }

    /// <summary>
    /// The type of the new id picks the auxiliary slot. Types 0 and 1 stay as they are, and any
    /// type above 1 maps to 2, so type 3 also selects slot 2.
    /// </summary>
    public static void OnGetAuxiliaryUp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取升级辅助技能信息失败");
            return;
        }
        int skillId = (int)actionResult["newSkillId"];
        GlobalHome global = Global.GetInstance.Fairyland;
        int type = AuxiliaryData.GetInstance.GetType(skillId);
        type = type > 1 ? 2 : type;
        HomeSkill skillData = global.FindAuxiliaryByIndex((byte)type);
        if (skillData != null)
        {
            skillData.id = skillId;
        }
        global.HomeCoin = (int)actionResult["Xianbi"];
        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        if (controller != null)
            controller.AuxiliaryUpSuccess();
        AudioManager.StopAudio(11);
        AudioManager.PlayAudio("Sound/Game/shengxing", false, null, 11);
    }
    /// <summary>
    /// Rune crafting. A GetItemId of 0 means the craft failed.
    /// </summary>
    public static void OnGetMakeRune(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取制作符文信息失败");
            return;
        }
        Global.GetInstance.Fairyland.HomeCoin = (int)actionResult["Xianbi"];
        int propId = (int)actionResult["GetItemId"];
        // The count before the bag update is kept so that the difference afterwards is the amount
        // gained. For example, 3 before and 5 after reports 2.
        int old = 0;
        if (propId != 0)
        {
            old = Global.GetInstance.Fairyland.GetBagItemNum(propId);
        }

        ActionResult[] childrenResult = (ActionResult[])actionResult["Children_1"];
        for (int freeIndex = 0; freeIndex < childrenResult.Length; freeIndex++)
            Global.GetInstance.Fairyland.SetBagItemNum(childrenResult[freeIndex], "", "ItemId", "FreePropNum", "LimitPropNum");


        SkillLayer controller = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        // The coin and bag changes above apply even when the Skill layer is closed. The sound and
        // the message only appear when it is open.
        if (controller != null)
        {
            if (propId == 0)
            {
                AudioManager.PlayAudio("Sound/Game/zhifushibai", false, null, 0);
                GameBase.Msg("制作符文失败", "Failed to make rune");
            }
            else
            {
                int newItem = Global.GetInstance.Fairyland.GetBagItemNum(propId) - old;
                AudioManager.PlayAudio("Sound/Game/zhifuchenggong", false, null, 0);
                string name = HomeItemData.GetInstance.GetItemName(propId);
                GameBase.Msg(string.Format("获得{0}个{1}", newItem, name), string.Format("Obtain {0} {1}", newItem, name));
            }
            controller.MakeRuneResult();
        }
    }

    /// <summary>
    /// Training pill use. The Type byte selects the practice entry, and that entry is also made the
    /// main practice.
    /// </summary>
    public static void UseTrainingProp(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("使用修炼丹返回失败");
            return;
        }
        Global global = Global.GetInstance;
        HomeSkill skillData = global.Fairyland.FindPracticeByType((byte)actionResult["Type"]);
        if (skillData != null)
        {
            global.Fairyland.SetMainPractice((byte)actionResult["Type"]);

            // The suffix is chosen before the id is overwritten. An unchanged id gives an empty
            // suffix, while a new id adds the level-up text in the active language.
            string ss1 = skillData.id == (int)actionResult["TrainingID"] ? "" : PlatformAdaptManage.GetInstance.UseEnglish ? ", cultivation level +1" : "，等级增加一";
            skillData.id = (int)actionResult["TrainingID"];
            skillData.practiceExp = (int)actionResult["Exp"];
            int adddExp = (int)actionResult["AddExp"];
            // UseNum must be a boxed ushort for this unboxing cast to succeed.
            ushort useNum = (ushort)actionResult["UseNum"];
            string name1 = ResearchData.GetInstance.GetName(skillData.id);

            GameBase.Msg("消耗" + useNum.ToString() + "个修炼丹," + name1 + "获得"
                + adddExp.ToString() + "经验" + ss1, "Consume " + useNum.ToString() + " cultivation pills and " + name1 + " gains "
                + adddExp.ToString() + " cultivation experience" + ss1);
        }
    }
    /// <summary>
    /// Experience book use. The level and current exp are assigned from the server values, then the
    /// message names the item given by ID.
    /// </summary>
    public static void UseExpBook(ActionResult actionResult)
    {
        GlobalHome global = Global.GetInstance.Fairyland;
        global.CurExp = (int)actionResult["CurExp"];
        global.RoleLv = (byte)actionResult["Lv"];

        string name1 = HomeItemData.GetInstance.GetItemName((int)actionResult["ID"]);

        GameBase.Msg(string.Format("使用了{0}个{1}，获得{2}经验", (ushort)actionResult["Num"], name1, (int)actionResult["AddExp"]), string.Format("Used {0} {1}, gained {2} EXP", (ushort)actionResult["Num"], name1, (int)actionResult["AddExp"]));
    }
    /// <summary>
    /// Merit item use. The level goes through UpdaetUpLv with true rather than a direct assignment.
    /// Num is unboxed as byte here, not ushort as in the other item handlers, so the response field
    /// types must match.
    /// </summary>
    public static void UseGongDe(ActionResult actionResult)
    {
        GlobalHome global = Global.GetInstance.Fairyland;
        global.Merits = ((int)actionResult["CurExp"]);
        global.UpdaetUpLv((byte)actionResult["Lv"], true);

        // The named item is fixed at 13212 rather than taken from the response.
        string name1 = HomeItemData.GetInstance.GetItemName(13212);

        GameBase.Msg(string.Format("使用了{0}个{1}，获得{2}功德", (byte)actionResult["Num"], name1, (int)actionResult["AddExp"]), string.Format("Used {0} {1}, gained {2} Merit", (byte)actionResult["Num"], name1, (int)actionResult["AddExp"]));
    }
    /// <summary>
    /// Energy item use only reports a message; nothing is stored.
    /// </summary>
    public static void UseEnegy(ActionResult actionResult)
    {
        ushort num = (ushort)actionResult["Num"];
        int add = (int)actionResult["Add"];
        int energy = (int)actionResult["Energy"];
        int glodType = 12239;

        string name = HomeItemData.GetInstance.GetItemName(glodType);
        // The placeholders are out of order: {3} is the item name, {0} the count, {1} the gain and
        // {2} the new total.
        GameBase.Msg(string.Format("使用了{0}个{3}，获得{1}精力，当前精力{2}", num, add, energy, name), string.Format("Used {0} {3}, gained {1} energy, current energy {2}", num, add, energy, name));
    }
}
