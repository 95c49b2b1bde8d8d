using System;
using UnityEngine;
using UnityEngine.UI;



public partial class Battle : GameBase
{
    /// <summary>
    /// Must run after the button fields and list collections exist, because every element and list
    /// menu takes them as arguments. The menu ids it stores are the same fields that the gesture
    /// handlers below pass back to JumpToLayer and GetCurrentSound.
    /// </summary>
    public override void AddComponentTts()
    {
        // The four top-level menus are created with empty Chinese and English labels. Their ids
        // become the parents of the CreateMenuElement calls that follow.
        roleHandleMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null,  ScreenArea.Screen_PartI);

        petHandleMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI);

        waitMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI);

        actionMenuId = CreateMainMenuElement("", "", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI);

        // Each element passes a Chinese label, then an English label, then the button it mirrors.
        // The same two-language pattern is used in every PlayTextSound call in this file.
        CreateMenuElement(roleHandleMenuId, "技能", "Skill", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, skillBtn);
        CreateMenuElement(roleHandleMenuId, "特技", "Special skill", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, equipSkillBtn);
        CreateMenuElement(roleHandleMenuId, "召唤", "Summon pet", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, callPetBtn);
        // This is the only entry so far that combines visible text with a callback. It passes
        // toolBtn.transform where the neighbouring entries pass the button itself. The lambda
        // registers the confirm and cancel tool callbacks with HomeMgr, in that order.
        CreateMenuElement(roleHandleMenuId, "道具", "Item", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmTool); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelTool); }, ScreenArea.Screen_PartI, null, toolBtn.transform);

        CreateMenuElement(roleHandleMenuId, "防御", "Defense", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, defenceBtn);
        CreateMenuElement(roleHandleMenuId, "保护", "Protect", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, protectBtn);
        // Unlike most elements, the id returned here is kept in quitMenuId.
        quitMenuId = CreateMenuElement(roleHandleMenuId, "撤退", "Retreat", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, quitBtn);
        // The unlabeled elements that follow carry only a callback. Each registers a
        // confirm/cancel pair with HomeMgr for defence, protect, quit and quit-look.
        CreateMenuElement(roleHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmDefence); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelDefence); }, ScreenArea.Screen_PartI);
        CreateMenuElement(roleHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmProtect); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelProtect); }, ScreenArea.Screen_PartI);
        CreateMenuElement(roleHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmQuit); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelQuit); }, ScreenArea.Screen_PartI);
        CreateMenuElement(roleHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmQuitLook); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelQuitLook); }, ScreenArea.Screen_PartI);
        // Skill plan appears twice: once here under roleHandleMenuId and again under actionMenuId.
        // Each time it is followed by an unlabeled ShowSkillPlan callback element.
        CreateMenuElement(roleHandleMenuId, "技能方案", "Skill plan", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, skillPlanBtn);
        CreateMenuElement(roleHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ShowSkillPlan); }, ScreenArea.Screen_PartI);

        // The pet menu mirrors the role menu with pet buttons. The pet item entry uses the same
        // transform-plus-callback form as the role item entry.
        CreateMenuElement(petHandleMenuId, "宠物攻击", "Pet Attack", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petAttackBtn);
        CreateMenuElement(petHandleMenuId, "宠物技能", "Pet Skill", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petSkillBtn);
        CreateMenuElement(petHandleMenuId, "宠物道具", "Pet Item", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmPetTool); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelPetTool); }, ScreenArea.Screen_PartI, null, petToolBtn.transform);

        CreateMenuElement(petHandleMenuId, "宠物防御", "Pet Defense", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petDefenceBtn);
        CreateMenuElement(petHandleMenuId, "宠物保护", "Pet Protect", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petProtectBtn);
        // The retreat element id is stored in petQuitMenuId, as quitMenuId is for the role menu.
        petQuitMenuId = CreateMenuElement(petHandleMenuId, "宠物撤退", "Pet Retreat", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petQuitBtn);
        CreateMenuElement(petHandleMenuId, "返回", "Return", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, petBackBtn);

        // The wait menu holds one spoken "waiting" entry and one callback element that registers
        // the Escape callback.
        CreateMenuElement(waitMenuId, "请等待", "Waiting", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI);

        CreateMenuElement(waitMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.Escape); }, ScreenArea.Screen_PartI);


        // These callback elements are attached after the wait menu was filled. Some go to
        // actionMenuId and some back to petHandleMenuId, so menu order follows call order rather
        // than grouping in the source.
        CreateMenuElement(actionMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.Auto); }, ScreenArea.Screen_PartI);
        CreateMenuElement(petHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmAttack); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelHandle); }, ScreenArea.Screen_PartI);
        CreateMenuElement(petHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmPetSkill); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelPetSkill); }, ScreenArea.Screen_PartI);
        CreateMenuElement(petHandleMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { }, ScreenArea.Screen_PartI);

        // The attack callback registers three types in sequence: confirm, click and cancel. The
        // skill callback on the next line registers both the normal and the equip-skill confirm
        // and cancel types.
        CreateMenuElement(actionMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmAttack); HomeMgr.GetInstance.SetCB(CB_BtnType.ClickAttack); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelHandle); }, ScreenArea.Screen_PartI);
        CreateMenuElement(actionMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmSkill); HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmEquipSkill); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelSkill); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelEquipSkill); }, ScreenArea.Screen_PartI);
        CreateMenuElement(actionMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ConfirmSummon); HomeMgr.GetInstance.SetCB(CB_BtnType.CancelSummon); }, ScreenArea.Screen_PartI);
        CreateMenuElement(actionMenuId, "技能方案", "Skill plan", GesturesActionType.AT_SOUNDTEXT, null, ScreenArea.Screen_PartI, null, skillPlanBtn);
        CreateMenuElement(actionMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT, (ref GesturesCb cb) => { HomeMgr.GetInstance.SetCB(CB_BtnType.ShowSkillPlan); }, ScreenArea.Screen_PartI);


        // The dynamic list callback receives the selected index and an action type. SoundText
        // speaks the entry, function acts on it, and DownAction backs out. The index is used
        // directly on enemyTargetList, so it must be within the list's current bounds.
        enemyTargetListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {
            FightRole enemy = enemyTargetList[params0.Index];
            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:

                    string menpai = null;
                    // int.Parse throws a FormatException if ModelId is not numeric. For example,
                    // "4" becomes 4.
                    int modelId = int.Parse(enemy.ModelId);
                    // Model ids below 11 map to a fixed sect name in pairs. Ids 0–2 give Yuxu, 3–4
                    // Yuehua, 5–6 Chaoyin, 7–8 Huoyun and 9–10 Wuchen. A negative id also falls
                    // into the first branch. Ids of 11 or more use the role's own KidMenpai
                    // string.
                    if (modelId < 11)
                    {
                        if (modelId < 3)
                        {
                            menpai = UseEnglish ? "Yuxu," : "玉虚，";
                        }
                        else if (modelId < 5)
                        {
                            menpai = UseEnglish ? "Yuehua," : "月华，";
                        }
                        else if (modelId < 7)
                        {
                            menpai = UseEnglish ? "Chaoyin," : "潮音，";
                        }
                        else if (modelId < 9)
                        {
                            menpai = UseEnglish ? "Huoyun," : "火云，";
                        }
                        else
                        {
                            menpai = UseEnglish ? "Wuchen," : "无尘，";
                        }
                    }
                    else
                    {
                        menpai = enemy.KidMenpai;
                    }

                    string houseName = null;
                    // The owner suffix applies only to roles whose Type is 2, 5 or 6. For those,
                    // positions 0–4 and 12–16 look up the role six slots later. For example, posId
                    // 3 checks roles[9] and posId 14 checks roles[20]. Any other position, or an
                    // empty slot there, leaves houseName null.
                    if (enemy.Type == 2 || enemy.Type == 5 || enemy.Type == 6)
                    {
                        if ((enemy.posId >= 0 && enemy.posId < 5) || (enemy.posId >= 12 && enemy.posId < 17))
                        {
                            if (roles[enemy.posId + 6] != null)
                            {
                                houseName = (UseEnglish ? ", belong to " : "，归属") + roles[enemy.posId + 6].Name;
                            }
                        }
                    }


                    // The argument order differs from the placeholder order. The output reads:
                    // position, sect, name, owner suffix ({5}), then HP ({3}) and buffs ({4}).
                    // Null menpai or houseName format as empty text. Enemies pass true to
                    // CurHpPercent, while the own-side list below passes false.
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{2}{5}，{3}{4}", GetTtsPos(enemy.posId), menpai, enemy.Name, enemy.CurHpPercent(true), enemy.ReadAllBuff(), houseName), 
                        string.Format("{0}, {1}{2}{5}, {3}{4}", GetTtsPos(enemy.posId), menpai, enemy.Name, enemy.CurHpPercent(true), enemy.ReadAllBuff(), houseName));
                    break;
                case ActionCallBackUpdate.Update_cb_function:

                    // Selecting an entry hands the choice to the role itself through ClickTarget.
                    // A down gesture instead presses cancelBtn, leaving target selection.
                    enemy.ClickTarget();


                    break;

                case ActionCallBackUpdate.Update_cb_DownAction:

                    cancelBtn.onClick.Invoke();

                    break;
            }

        }, enemyTargetList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT);


        // This is the own-side counterpart of the enemy target menu, built over selfTargetList.
        // The only difference in the spoken text is the false argument to CurHpPercent.
        selfTargetListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {
            // Both target lists share this announcement logic.
            FightRole target = selfTargetList[params0.Index];
            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:

                    string menpai = null;
                    int modelId = int.Parse(target.ModelId);
                    if (modelId < 11)
                    {
                        if (modelId < 3)
                        {
                            menpai = UseEnglish ? "Yuxu," : "玉虚，";
                        }
                        else if (modelId < 5)
                        {
                            menpai = UseEnglish ? "Yuehua," : "月华，";
                        }
                        else if (modelId < 7)
                        {
                            menpai = UseEnglish ? "Chaoyin," : "潮音，";
                        }
                        else if (modelId < 9)
                        {
                            menpai = UseEnglish ? "Huoyun," : "火云，";
                        }
                        else
                        {
                            menpai = UseEnglish ? "Wuchen," : "无尘，";
                        }
                    }
                    else
                    {
                        menpai = target.KidMenpai;
                    }

                    string houseName = null;
                    if (target.Type == 2 || target.Type == 5 || target.Type == 6)
                    {
                        if ((target.posId >= 0 && target.posId < 5) || (target.posId >= 12 && target.posId < 17))
                        {
                            if (roles[target.posId + 6] != null)
                            {
                                houseName = (UseEnglish ? ", belong to " : "，归属") + roles[target.posId + 6].Name;
                            }
                        }
                    }

                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{2}{5}，{3}{4}", GetTtsPos(target.posId), menpai, target.Name, target.CurHpPercent(false), target.ReadAllBuff(), houseName),
                        string.Format("{0}, {1}{2}{5}, {3}{4}", GetTtsPos(target.posId), menpai, target.Name, target.CurHpPercent(false), target.ReadAllBuff(), houseName));
                    break;
                case ActionCallBackUpdate.Update_cb_function:

                    target.ClickTarget();


                    break;

                case ActionCallBackUpdate.Update_cb_DownAction:

                    cancelBtn.onClick.Invoke();

                    break;
            }

        }, selfTargetList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT);




        // The skill list reads myRoleSkillList only inside the SoundText case. The function and
        // DownAction cases work on the UI objects, not the list entry.
        skillListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {

            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:
                    Skill skill = myRoleSkillList[params0.Index];


                    string cool = UseEnglish ? "Ready" : "已就绪";
                    // A skill still counts as cooling down while lastUseRound + cool is at least
                    // curRound. The rounds left are that sum minus curRound plus one. For example,
                    // lastUseRound 3, cool 2 and curRound 4 give 2 rounds; curRound 5 gives 1;
                    // curRound 6 gives Ready.
                    if (skill.lastUseRound + skill.cool >= curRound)
                    {
                        cool = UseEnglish ? string.Format("Remaining {0} rounds", skill.lastUseRound + skill.cool - curRound + 1) : string.Format("剩余{0}回合", skill.lastUseRound + skill.cool - curRound + 1);
                    }

                    // err starts as null, and each += appends. If both MP and EP fall short, the
                    // result is ", Insufficient MP, Insufficient EP". If neither does, it stays
                    // null and prints as nothing at placeholder {8}, right after the cooldown
                    // text.
                    string err = null;
                    if (skill.costMp > curRoleMp)
                    {
                        err += UseEnglish ? ", Insufficient MP" : "，真气不足";
                    }
                    if (skill.costEp > curRoleEp)
                    {
                        err += UseEnglish ? ", Insufficient EP" : "，斗气不足";
                    }
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{8}，{2}系，消耗真气{3}，当前{4}，消耗斗气{5}，当前{6}，{7}", skill.name, cool, SkillData.GetInstance.GetTypeName(skill.type),


                        skill.costMp, curRoleMp, skill.costEp, curRoleEp, skill.des, err),

                        string.Format("{0}, {1}{8}，{2}, MP cost: {3}, MP current: {4}, EP cost: {5}, EP current: {6}, {7}", skill.name, cool, SkillData.GetInstance.GetTypeName(skill.type),


                        skill.costMp, curRoleMp, skill.costEp, curRoleEp, skill.des, err));
                    break;

                case ActionCallBackUpdate.Update_cb_function:
                    // The button is found by name as Content/ScrollItem{index}, so the scroll view
                    // children must be named to match the list indices. Only an interactable
                    // button is pressed. Otherwise a fixed not-ready message is spoken, whatever
                    // the actual cause (cooldown or missing MP/EP).
                    Button btn = myRoleSkillListWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", params0.Index)).GetComponent<Button>();
                    if (btn.interactable)
                    {
                        btn.onClick.Invoke();
                    }
                    else
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("技能还未准备就绪", "The skill is not yet ready to be used.");
                    }
                    break;
                case ActionCallBackUpdate.Update_cb_DownAction:
                    // Backing out presses the panel's own close button, the same path FingerDown
                    // uses when this panel is open.
                    transform.Find("SkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();

                    break;
            }

        }, myRoleSkillList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, myRoleSkillListWarpContent);

        // This list repeats the skill list logic over myRoleEquipSkillList, its own warp content
        // and the EquipSkillList close button.
        equipSkillListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {

            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:
                    Skill skill = myRoleEquipSkillList[params0.Index];


                    string cool = UseEnglish ? "Ready" : "已就绪";
                    if (skill.lastUseRound + skill.cool >= curRound)
                    {
                        cool = UseEnglish ? string.Format("Remaining {0} rounds", skill.lastUseRound + skill.cool - curRound + 1) : string.Format("剩余{0}回合", skill.lastUseRound + skill.cool - curRound + 1);
                    }

                    string err = null;
                    if (skill.costMp > curRoleMp)
                    {
                        err += UseEnglish ? ", Insufficient MP" : "，真气不足";
                    }
                    if (skill.costEp > curRoleEp)
                    {
                        err += UseEnglish ? ", Insufficient EP" : "，斗气不足";
                    }
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{8}，{2}系，消耗真气{3}，当前{4}，消耗斗气{5}，当前{6}，{7}", skill.name, cool, SkillData.GetInstance.GetTypeName(skill.type),


                        skill.costMp, curRoleMp, skill.costEp, curRoleEp, skill.des, err),

                        string.Format("{0}, {1}{8}，{2}, MP cost: {3}, MP current: {4}, EP cost: {5}, EP current: {6}, {7}", skill.name, cool, SkillData.GetInstance.GetTypeName(skill.type),


                        skill.costMp, curRoleMp, skill.costEp, curRoleEp, skill.des, err));
                    break;

                case ActionCallBackUpdate.Update_cb_function:
                    Button btn = myRoleEquipSkillListWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", params0.Index)).GetComponent<Button>();
                    if (btn.interactable)
                    {
                        btn.onClick.Invoke();
                    }
                    else
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("技能还未准备就绪", "The skill is not yet ready to be used.");
                    }

                    break;
                case ActionCallBackUpdate.Update_cb_DownAction:
                    transform.Find("EquipSkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();

                    break;
            }

        }, myRoleEquipSkillList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, myRoleEquipSkillListWarpContent);


        petListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {
            HomePet pet = petList[params0.Index];
            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:
                    // A pet counts as used when its uuid is already in calledPetList. The Chinese
                    // and English texts add the used note only in that case.
                    bool used = calledPetList.Contains(pet.uuid);
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}级{2}", pet.name, pet.level, used ? "，已出战过" : null), string.Format("{0}, Level {1}{2}", pet.name, pet.level, used ? ", Already in battle" : null));
                    break;

                case ActionCallBackUpdate.Update_cb_function:
                    Button btn = petListWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", params0.Index)).GetComponent<Button>();
                    if (btn.interactable)
                    {
                        btn.onClick.Invoke();
                    }
                    else
                    {
                        // For a disabled pet button, an exhausted life (life of 0 or less) is
                        // reported first, before the already-called check. If neither holds,
                        // nothing is spoken.
                        if (pet.life <= 0)
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("该宠物寿命不足", "This pet does not have a long lifespan.");
                        }
                        else if (calledPetList.Contains(pet.uuid))
                        {
                            PlatformAdaptManage.GetInstance.PlayTextSound("该宠物已出战过", "This pet has already been involved in the battle.");
                        }


                    }

                    break;
                case ActionCallBackUpdate.Update_cb_DownAction:
                    transform.Find("PetList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();

                    break;
            }

        }, petList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, petListWarpContent);


        toolListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {
            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:
                    HomeBagInfoItem homeBagInfoItem = toolList[params0.Index];
                    // The spoken count adds ItemLimitNum to ItemNum. For example, 3 and 2 are
                    // announced as 5. Name and description are looked up by ItemID.
                    int num = homeBagInfoItem.ItemNum + homeBagInfoItem.ItemLimitNum;
                    string name = HomeItemData.GetInstance.GetItemName(homeBagInfoItem.ItemID);
                    string des = HomeItemData.GetInstance.GetItemDec(homeBagInfoItem.ItemID);
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，拥有{1}，{2}", name, num, des), string.Format("{0}, you have {1}, {2}", name, num, des));
                    break;

                case ActionCallBackUpdate.Update_cb_function:

                    // Unlike the skill and pet lists, tool entries press their scroll item button
                    // without checking interactable.
                    toolListWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", params0.Index)).GetComponent<Button>().onClick.Invoke();
                    break;
                case ActionCallBackUpdate.Update_cb_DownAction:
                    transform.Find("ToolList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();

                    break;
            }

        }, toolList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, toolListWarpContent);


        petSkillListMenuId = CreateMainDynamicElement("", "", (params0) =>
         {

             switch (params0.Type)
             {
                 case ActionCallBackUpdate.Update_cb_SoundText:
                     // Pet skills check only MP, against curPetMp, and announce no cooldown. err
                     // goes at placeholder {5}, right after the skill name.
                     Skill skill = petSkillList[params0.Index];
                     string err = null;
                     if (skill.costMp > curPetMp)
                     {
                         err += UseEnglish ? ", Insufficient MP" : "，真气不足";
                     }
                     PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}{5}，{1}系，消耗真气{2}，当前{3}, {4}", skill.name, SkillData.GetInstance.GetTypeName(skill.type),


                         skill.costMp, curPetMp, skill.des, err), 

                         string.Format("{0}{5}, {1}, MP cost: {2}, MP current: {3}, {4}", skill.name, SkillData.GetInstance.GetTypeName(skill.type),


                         skill.costMp, curPetMp, skill.des, err));
                     break;
                 case ActionCallBackUpdate.Update_cb_function:
                     petSkillListWarpContent.transform.Find(string.Format("Content/ScrollItem{0}", params0.Index)).GetComponent<Button>().onClick.Invoke();
                     break;
                 case ActionCallBackUpdate.Update_cb_DownAction:
                     transform.Find("PetSkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();

                     break;
             }

         }, petSkillList, ScreenArea.Screen_PartI, GesturesActionType.AT_SOUNDTEXT, null, null, petSkillListWarpContent);

        // This screen area II list also indexes enemyTargetList, but it handles only SoundText.
        // Selecting or backing out does nothing here.
        enemyRoleListMenuId = CreateMainDynamicElement("", "", (params0) =>
        {
            FightRole enemy = enemyTargetList[params0.Index];
            switch (params0.Type)
            {
                case ActionCallBackUpdate.Update_cb_SoundText:

                    string menpai = null;
                    int modelId = int.Parse(enemy.ModelId);
                    if (modelId < 11)
                    {
                        if (modelId < 3)
                        {
                            menpai = UseEnglish ? "Yuxu," : "玉虚，";
                        }
                        else if (modelId < 5)
                        {
                            menpai = UseEnglish ? "Yuehua," : "月华，";
                        }
                        else if (modelId < 7)
                        {
                            menpai = UseEnglish ? "Chaoyin," : "潮音，";
                        }
                        else if (modelId < 9)
                        {
                            menpai = UseEnglish ? "Huoyun," : "火云，";
                        }
                        else
                        {
                            menpai = UseEnglish ? "Wuchen," : "无尘，";
                        }
                    }
                    else
                    {
                        menpai = enemy.KidMenpai;
                    }

                    string houseName = null;
                    if (enemy.Type == 2 || enemy.Type == 5 || enemy.Type == 6)
                    {
                        if ((enemy.posId >= 0 && enemy.posId < 5) || (enemy.posId >= 12 && enemy.posId < 17))
                        {
                            if (roles[enemy.posId + 6] != null)
                            {
                                houseName = (UseEnglish ? ", belong to " : "，归属") + roles[enemy.posId + 6].Name;
                            }
                        }
                    }
                        // An enemy with MaxHp of zero or less is skipped silently, so a swipe can
                        // land on an entry that says nothing.
                        if (enemy.MaxHp > 0)
                    {

                        PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{2}{5}，{3}{4}", GetTtsPos(enemy.posId), menpai, enemy.Name, enemy.CurHpPercent(true), enemy.ReadAllBuff(), houseName), 
                            string.Format("{0}, {1} {2}{5}, {3}{4}", GetTtsPos(enemy.posId), menpai, enemy.Name, enemy.CurHpPercent(true), enemy.ReadAllBuff(), houseName));
                    }

                    break;

            }

        }, enemyTargetList, ScreenArea.Screen_PartII, GesturesActionType.AT_SOUNDTEXT);


        // The own-side area II list passes whether quitLookBtn is active to CurHpPercent, instead
        // of a fixed true or false.
        selfRoleListMenuId = CreateMainDynamicElement("", "", (params0) =>
         {
             FightRole selfTarget = selfTargetList[params0.Index];
             switch (params0.Type)
             {
                 case ActionCallBackUpdate.Update_cb_SoundText:


                     string menpai = null;
                     int modelId = int.Parse(selfTarget.ModelId);
                     if (modelId < 11)
                     {
                         if (modelId < 3)
                         {
                             menpai = UseEnglish ? "Yuxu," : "玉虚，";
                         }
                         else if (modelId < 5)
                         {
                             menpai = UseEnglish ? "Yuehua," : "月华，";
                         }
                         else if (modelId < 7)
                         {
                             menpai = UseEnglish ? "Chaoyin," : "潮音，";
                         }
                         else if (modelId < 9)
                         {
                             menpai = UseEnglish ? "Huoyun," : "火云，";
                         }
                         else
                         {
                             menpai = UseEnglish ? "Wuchen," : "无尘，";
                         }
                     }
                     else
                     {
                         menpai = selfTarget.KidMenpai;
                     }

                     string houseName = null;
                     if (selfTarget.Type == 2 || selfTarget.Type == 5 || selfTarget.Type == 6)
                     {
                         if ((selfTarget.posId >= 0 && selfTarget.posId < 5) || (selfTarget.posId >= 12 && selfTarget.posId < 17))
                         {
                             if (roles[selfTarget.posId + 6] != null)
                             {
                                 houseName = (UseEnglish ? ", belong to " : "，归属") + roles[selfTarget.posId + 6].Name;
                             }
                         }
                     }

                     PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{2}{5}，{3}{4}", GetTtsPos(selfTarget.posId), menpai, selfTarget.Name, selfTarget.CurHpPercent(quitLookBtn.gameObject.activeInHierarchy), selfTarget.ReadAllBuff(), houseName),
                         string.Format("{0}, {1} {2}{5}, {3}{4}", GetTtsPos(selfTarget.posId), menpai, selfTarget.Name, selfTarget.CurHpPercent(quitLookBtn.gameObject.activeInHierarchy), selfTarget.ReadAllBuff(), houseName));

                     break;

             }

         }, selfTargetList, ScreenArea.Screen_PartII, GesturesActionType.AT_SOUNDTEXT);

        if (!string.IsNullOrEmpty(uuid))
        {
            JumpToLayer(roleHandleMenuId, -1, ScreenArea.Screen_PartI, false);
        }
        else
        {
            JumpToLayer(actionMenuId, -1, ScreenArea.Screen_PartI, false);
        }


        // Area II always starts on the enemy list. FingerDownII then toggles from whatever
        // isSelfMenu holds.
        JumpToLayer(enemyRoleListMenuId, -1, ScreenArea.Screen_PartII, true);

    }

    /// <summary>
    /// Plays the back sound, then closes at most one thing per gesture. The checks run in order:
    /// the quit-look view, the cancel button, and then the skill, equip skill, tool, pet and pet
    /// skill panels. Only the first that is active in the hierarchy is acted on.
    /// </summary>
    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back");

        if (quitLookBtn.gameObject.activeInHierarchy)
        {
            OnQuitLook();
        }
        else if (cancelBtn.gameObject.activeInHierarchy)
        {
            cancelBtn.onClick.Invoke();
        }
        else if (transform.Find("SkillList").gameObject.activeInHierarchy)
        {
            transform.Find("SkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
        else if (transform.Find("EquipSkillList").gameObject.activeInHierarchy)
        {
            transform.Find("EquipSkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
        else if (transform.Find("ToolList").gameObject.activeInHierarchy)
        {
            transform.Find("ToolList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
        else if (transform.Find("PetList").gameObject.activeInHierarchy)
        {
            transform.Find("PetList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
        else if (transform.Find("PetSkillList").gameObject.activeInHierarchy)
        {
            transform.Find("PetSkillList/Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
        }
    }

    /// <summary>
    /// Switches area II between the two role lists. It passes GetCurrentSound for the target menu,
    /// instead of the -1 used at startup, and flips isSelfMenu before announcing which list is now
    /// active.
    /// </summary>
    public override void FingerDownII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/switch");

        if (isSelfMenu)
        {

            JumpToLayer(enemyRoleListMenuId, GetCurrentSound(enemyRoleListMenuId, ScreenArea.Screen_PartII), ScreenArea.Screen_PartII, true);
            isSelfMenu = false;
            PlatformAdaptManage.GetInstance.PlayTextSound("敌方列表", "Enemy list");

        }
        else
        {
            JumpToLayer(selfRoleListMenuId, GetCurrentSound(selfRoleListMenuId, ScreenArea.Screen_PartII), ScreenArea.Screen_PartII, true);
            isSelfMenu = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("我方列表", "Our list");

        }

    }

    /// <summary>
    /// Registers the given object through InsertGesturesListener.
    /// </summary>
    protected override void AddGesturesListener(GameBase UIObject)
    {
        InsertGesturesListener(UIObject);
    }



}
