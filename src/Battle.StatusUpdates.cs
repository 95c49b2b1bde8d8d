/*
 * Battle partial that turns server-sent update packs into on-screen changes, namely role creation
 * or removal, buff gains and losses, buff-driven HP and environment effects, and skill gains and
 * losses. Each method is a coroutine that walks its list in order and yields on asset waits, model
 * creation or HP animations, so entries are shown one after another rather than all at once. They
 * share the roles array indexed by position, the pet skill state and the Log property, which each
 * step assigns a colored English or Chinese line chosen by UseEnglish. UpdateBuffEffectList nests
 * UpdateBuffChangeList for buff changes attached to an effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Battle : GameBase
{
    /// <summary>
    /// Applies a list of role packs in order. It removes, adjusts and spawns roles, refreshes the
    /// player's pet panel and skills, and replays each role's starting buffs into the log.
    /// </summary>
    IEnumerator UpdateRoleList(List<Role_Pack> roleList)
    {
        // Null or empty lists end the coroutine at once, so callers can yield on it
        // unconditionally.
        if (roleList == null || roleList.Count == 0)
        {
            yield break;
        }

        for (ushort i = 0; i < roleList.Count; ++i)
        {
            Role_Pack role = roleList[i];
            // A modelId of "0" marks a removal; removed entries skip creation and buff replay
            // entirely.
            if (role.modelId == "0")   //消失
            {
                DelRole(role.posId);
            }
            else
            {
                if (role.type == 2)         //如果是己方宠物
                {
                    // Only the pet standing at myPos - 6 belongs to the local player; with myPos 8
                    // that is slot 2. A type-2 role anywhere else is recast as type 6 before
                    // CreateRole, so it is not handled as the player's own pet.
                    if (role.posId != myPos - 6)
                    {
                        role.type = 6;
                    }
                    else
                    {
                        // The uuid is recorded as called even when FindPet later returns null.
                        calledPetList.Add(role.uuid);
                        HomePet p = Global.GetInstance.Fairyland.FindPet(role.uuid);
                        if (p != null)
                        {
                            curPet = p;

                            // The portrait sprite is set in the load callback, so it may appear
                            // after the level text below has already been updated.
                            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", PetData.GetInstance.GetIcon(p.id).ToString(), obj =>
                            {
                                transform.Find("MyPet/PortraitBg/Portrait").GetComponent<Image>().sprite = obj as Sprite;
                            });
                            transform.Find("MyPet/Level").GetComponent<Text>().text = p.level.ToString();

                            // Both collections are cleared before refilling, so skills from a
                            // previously shown pet do not carry over.
                            petSkillList.Clear();
                            petToolSkillUseDict.Clear();
                            List<PetSkill> skills = p.skillList;

                            for (byte j = 0; j < skills.Count; j++)
                            {
                                // Only skills whose group is 13 become usable pet skills, each
                                // built at the pet's own level.
                                if (SkillData.GetInstance.GetGroup(skills[j].id) == 13)
                                {
                                    petSkillList.Add(new Skill(skills[j].id, p.level));
                                }
                            }
                            // If no auto skill was chosen yet, the first collected skill becomes
                            // the default; a pet with no usable skills resets the choice to 0.
                            if (petSkillList.Count > 0)
                            {
                                if (Global.GetInstance.Fairyland.PetAutoSkillId == 0)      //如果之前未设置技能
                                {
                                    Global.GetInstance.Fairyland.PetAutoSkillId = petSkillList[0].id;
                                }
                            }
                            else
                            {
                                Global.GetInstance.Fairyland.PetAutoSkillId = 0;
                            }
                        }
                    }
                }
                else if (role.type == 3)         //如果是神兽
                {
                    // Slot names are one-based, so posId 0 resolves to the child named Pos1.
                    Vector3 dest = rolePos.transform.Find(string.Format("Pos{0}", role.posId + 1)).position;
                    // The effect instance is destroyed 3 seconds after spawning. The 1.8 second
                    // wait below delays the call sound and holds back every later entry in the
                    // list.
                    GameEnvironment.GetInstance.LoadAsset<GameObject>("Skill", 2003.ToString(), obj =>
                    {
                        GameObject fxObj = Instantiate(obj, dest, Quaternion.identity) as GameObject;

                        Destroy(fxObj, 3);
                    });
                    yield return new WaitForSeconds(1.8f);
                    AudioManager.PlayAudio(string.Format("Sound/Skill/2003_call"), false, dest, 0);
                }
                else if (role.type == 5)    //如果是元宝兽
                {
                    // Same ownership rule as pets: only the slot at myPos - 6 is treated as the
                    // player's own, and others become type 6.
                    if (role.posId != myPos - 6)
                    {
                        role.type = 6;
                    }
                    else
                    {
                        HomeKid k = Global.GetInstance.Fairyland.fightingKid;
                        if (k != null)
                        {
                            curPet = k;

                            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", PetData.GetInstance.GetIcon(k.id).ToString(), obj =>
                            {
                                transform.Find("MyPet/PortraitBg/Portrait").GetComponent<Image>().sprite = obj as Sprite;
                            });
                            // Unlike the pet branch, skills and the level label use the player's
                            // role level instead of the creature's own level.
                            ushort roleLv = Global.GetInstance.Fairyland.RoleLv;
                            transform.Find("MyPet/Level").GetComponent<Text>().text = roleLv.ToString();

                            petSkillList.Clear();
                            petToolSkillUseDict.Clear();
                            List<PetSkill> skills = k.skillList;

                            for (byte j = 0; j < skills.Count; j++)
                            {
                                // Ids above 1000000 are skipped before any group lookup.
                                if (skills[j].id > 1000000)
                                {
                                    continue;
                                }
                                byte group = SkillData.GetInstance.GetGroup(skills[j].id);
                                // && binds tighter than ||, so this reads as (group 1 to 5) or
                                // group 13. Group 3 and group 13 pass, while group 6 and group 0
                                // fail.
                                if (group > 0 && group < 6 || group == 13)
                                {
                                    petSkillList.Add(new Skill(skills[j].id, roleLv));
                                }
                            }

                            if (petSkillList.Count > 0)
                            {
                                if (Global.GetInstance.Fairyland.PetAutoSkillId == 0)      //如果之前未设置技能
                                {
                                    Global.GetInstance.Fairyland.PetAutoSkillId = petSkillList[0].id;
                                }
                            }
                            else
                            {
                                Global.GetInstance.Fairyland.PetAutoSkillId = 0;
                            }
                        }
                    }
                }
                // Every non-removed role reaches this point, including pets recast to type 6,
                // using the possibly changed type.
                CreateRole(role.posId, role.name, role.modelId, role.type, role.maxHp, role.maxMp, role.curHp, role.curMp, role.curEp, rolePos);
                // Polls once per frame until the slot and its 3D model exist, because the AddBuff
                // and Name calls below need a created role.
                while (roles[role.posId] == null || roles[role.posId].Role3D == null)
                {
                    yield return null;
                }

                // Starting buffs are both applied and logged, using the same color rules as
                // UpdateBuffChangeList.
                foreach (short buffId in role.buffList)
                {
                    roles[role.posId].AddBuff(buffId);
                    string color = "";
                    // Effect types 1, 5, 6 and 7 show green, 2, 3, 4, 9 and 10 show red, and any
                    // other type shows yellow.
                    switch (BuffData.GetInstance.GetEffectType(buffId))
                    {
                        case 1:
                        case 5:
                        case 6:
                        case 7:
                            color = "<color=#00ff00>";
                            break;
                        case 2:
                        case 3:
                        case 4:
                        case 9:
                        case 10:
                            color = "<color=red>";
                            break;
                        default:
                            color = "<color=yellow>";
                            break;
                    }
                    Log = UseEnglish ? string.Format("{4} {0}{1}</color> has obtained the status {2}{3}</color>", GetRoleNameColor(role.posId), roles[role.posId].Name, color, BuffData.GetInstance.GetName(buffId, true), GetTtsPos(role.posId)) :
                        string.Format("{4}{0}{1}</color>获得状态{2}{3}</color>", GetRoleNameColor(role.posId), roles[role.posId].Name, color, BuffData.GetInstance.GetName(buffId, true), GetTtsPos(role.posId));
                }
            }
        }
    }

    /// <summary>
    /// Applies buff gains and losses. The default sourcePos of 65535 is ushort.MaxValue and means
    /// no source, which suppresses the removal sound.
    /// </summary>
    IEnumerator UpdateBuffChangeList(List<BuffChange_Pack> buffChangeList, ushort sourcePos = 65535)
    {
        if (buffChangeList == null || buffChangeList.Count == 0)
        {
            yield break;
        }

        for (ushort i = 0; i < buffChangeList.Count; i++)
        {
            BuffChange_Pack buffChange = buffChangeList[i];
            // Entries for empty slots are skipped silently, with no log line.
            if (roles[buffChange.posId] != null)
            {
                string color = "";
                switch (BuffData.GetInstance.GetEffectType(buffChange.buffId))
                {
                    case 1:
                    case 5:
                    case 6:
                    case 7:
                        color = "<color=#00ff00>";
                        break;
                    case 2:
                    case 3:
                    case 4:
                    case 9:
                    case 10:
                        color = "<color=red>";
                        break;
                    default:
                        color = "<color=yellow>";
                        break;
                }
                if (buffChange.isGet)
                {
                    roles[buffChange.posId].AddBuff(buffChange.buffId);
                    Log = UseEnglish ? string.Format("{4} {0}{1}</color> has obtained the status {2}{3}</color>", GetRoleNameColor(buffChange.posId), roles[buffChange.posId].Name, color, BuffData.GetInstance.GetName(buffChange.buffId, true), GetTtsPos(buffChange.posId)) :
                        string.Format("{4}{0}{1}</color>获得状态{2}{3}</color>", GetRoleNameColor(buffChange.posId), roles[buffChange.posId].Name, color, BuffData.GetInstance.GetName(buffChange.buffId, true), GetTtsPos(buffChange.posId));
                    // Buff ids 1310 through 1314 play the thunder sound at most once per round,
                    // tracked by lastPlayThunderRound. A second such gain in the same round stays
                    // silent.
                    if (buffChange.buffId >= 1310 && buffChange.buffId <= 1314 && curRound != lastPlayThunderRound)
                    {
                        lastPlayThunderRound = curRound;
                        AudioManager.PlayAudio("Sound/Battle/thunder", false, is3d: false);
                    }
                }
                else
                {
                    roles[buffChange.posId].DelBuff(buffChange.buffId);
                    // The removal sound plays only when a real source was passed and the source is
                    // another role, not the buff holder itself.
                    if (sourcePos != 65535 && sourcePos != buffChange.posId)
                    {
                        AudioManager.PlayAudio("Sound/Battle/delbuff", false, roles[buffChange.posId].Role3D, is3d: false);
                    }
                    // Lost statuses are always logged in yellow, whatever their effect type.
                    Log = UseEnglish ? string.Format("{3} {0}{1}</color> has lost the status <color=yellow>{2}</color>", GetRoleNameColor(buffChange.posId), roles[buffChange.posId].Name, BuffData.GetInstance.GetName(buffChange.buffId, true), GetTtsPos(buffChange.posId)) :
                        string.Format("{3}{0}{1}</color>失去状态<color=yellow>{2}</color>", GetRoleNameColor(buffChange.posId), roles[buffChange.posId].Name, BuffData.GetInstance.GetName(buffChange.buffId, true), GetTtsPos(buffChange.posId));
                }
            }
        }
    }

    /// <summary>
    /// Applies per-entry buff effects: environment changes, HP changes, deaths and removals, then
    /// syncs MP and EP and any attached buff changes.
    /// </summary>
    IEnumerator UpdateBuffEffectList(List<BuffEffect_Pack> buffEffectList)
    {
        if (buffEffectList == null || buffEffectList.Count == 0)
        {
            yield break;
        }

        for (ushort i = 0; i < buffEffectList.Count; i++)
        {
            BuffEffect_Pack buffEffect = buffEffectList[i];
            // A buffId of -1 marks an environment change. It runs even when the slot is empty, and
            // only the voice and sound need a role.
            if (buffEffect.buffId == -1)
            {
                if (buffEffect.effectType > 0 && roles[buffEffect.posId] != null)
                {
                    byte gender = ModelData.GetInstance.GetGender(roles[buffEffect.posId].ModelId);
                    // The voice clip path combines the model's gender with the effect type, so
                    // gender 1 and type 4 load Voice/Environment/1_4.
                    AudioManager.PlayAudio("Voice/Environment/" + gender + "_" + buffEffect.effectType, true, roles[buffEffect.posId].Role3D, is3d: false);
                    AudioManager.PlayAudio("Sound/Battle/environment", false, null, 0, null, null, false);
                }
                SetEnviroment(buffEffect.effectValue);
                string env = GetEnvironmentName();
                Log = UseEnglish ? string.Format("Battle environment has changed. Current: <color=yellow>{0}</color>", env) :
                    string.Format("战斗环境变化，当前为：<color=yellow>{0}</color>", env);
            }
            else if (roles[buffEffect.posId] != null)
            {
                // For type 23 the damage number is always shown. A negative value logs its
                // magnitude, so -120 logs 120 HP lost, and the HP bar only updates when the
                // remaining hp is above 0. A value of exactly 0 logs nothing and leaves HP
                // untouched.
                if (buffEffect.effectType == 23)
                {
                    roles[buffEffect.posId].ShowDamage(buffEffect.effectValue, false);
                    if (buffEffect.effectValue < 0)
                    {
                        Log = UseEnglish ? string.Format("{3} {0}{1}</color> reduced <color=red>{2}</color> HP", GetRoleNameColor(buffEffect.posId), roles[buffEffect.posId].Name, buffEffect.effectValue * -1, GetTtsPos(buffEffect.posId)) :
                            string.Format("{3}{0}{1}</color>减少<color=red>{2}</color>血气", GetRoleNameColor(buffEffect.posId), roles[buffEffect.posId].Name, buffEffect.effectValue * -1, GetTtsPos(buffEffect.posId));
                        if (buffEffect.hp > 0)
                        {
                            yield return StartCoroutine(UpdateHp(buffEffect.posId, buffEffect.hp));
                        }
                    }
                    else if (buffEffect.effectValue > 0)
                    {
                        Log = UseEnglish ? string.Format("{3} {0}{1}</color> recovered <color=#00ff00>{2}</color> HP", GetRoleNameColor(buffEffect.posId), roles[buffEffect.posId].Name, buffEffect.effectValue, GetTtsPos(buffEffect.posId)) :
                            string.Format("{3}{0}{1}</color>恢复<color=#00ff00>{2}</color>血气", GetRoleNameColor(buffEffect.posId), roles[buffEffect.posId].Name, buffEffect.effectValue, GetTtsPos(buffEffect.posId));
                        yield return StartCoroutine(UpdateHp(buffEffect.posId, buffEffect.hp));
                    }
                }
                else if (buffEffect.effectType == 255)
                {
                    // The remaining branches pass their type code as the last UpdateHp argument.
                    // Types 255 and 254 also pass a target HP of 0.
                    yield return StartCoroutine(UpdateHp(buffEffect.posId, 0, null, 255));
                }
                else if (buffEffect.effectType == 50 || buffEffect.effectType == 51)
                {
                    //如果是造成中毒伤害但掉血到0
                    yield return UpdateHp(buffEffect.posId, buffEffect.effectValue, null, 50);
                    // Types 50 and 51 handle their attached buff changes here, which is why the
                    // generic step below excludes them.
                    if (buffEffect.buffChangeList != null)
                    {
                        yield return UpdateBuffChangeList(buffEffect.buffChangeList);
                    }
                }
                else if (buffEffect.effectType == 254)
                {
                    // The transform is captured before the HP update, and the callback removes the
                    // role only if that captured model was not null.
                    Transform role = roles[buffEffect.posId].Role3D;
                    yield return UpdateHp(buffEffect.posId, 0, new UnityEngine.Events.UnityAction(delegate
                    {
                        if (role != null)
                        {
                            DelRole(buffEffect.posId);
                        }
                    }), 254);
                    // break leaves the whole loop, so any entries after a type-254 effect are not
                    // processed, and MP, EP and buff syncing for this role is skipped.
                    break;
                }
                // Checked again because the HP steps above can leave this slot empty.
                if (roles[buffEffect.posId] != null)
                {
                    // MP and EP are overwritten with the pack's absolute values instead of being
                    // adjusted by a difference.
                    roles[buffEffect.posId].CurMp = buffEffect.mp;
                    roles[buffEffect.posId].CurEp = buffEffect.ep;
                    if (buffEffect.buffChangeList != null && buffEffect.effectType != 50 && buffEffect.effectType != 51)
                    {
                        yield return StartCoroutine(UpdateBuffChangeList(buffEffect.buffChangeList));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds or removes the player's skills in list order and logs each change by skill name; this
    /// coroutine itself never waits.
    /// </summary>
    IEnumerator UpdateSkillChangeList(List<SkillChange_Pack> skillChangeList)
    {
        if (skillChangeList == null || skillChangeList.Count == 0)
        {
            yield break;
        }

        for (ushort i = 0; i < skillChangeList.Count; i++)
        {
            if (skillChangeList[i].isGet)
            {
                AddSkill(skillChangeList[i].skillId);
                Log = UseEnglish ? string.Format("Acquired skill <color=yellow>{0}</color>", SkillData.GetInstance.GetName(skillChangeList[i].skillId)) :
                    string.Format("获得技能<color=yellow>{0}</color>", SkillData.GetInstance.GetName(skillChangeList[i].skillId));
            }
            else
            {
                // Removal goes through DelSkill with the same id lookup, and the skill name is
                // still read from SkillData for the log line.
                DelSkill(skillChangeList[i].skillId);
                Log = UseEnglish ? string.Format("Lost skill <color=yellow>{0}</color>", SkillData.GetInstance.GetName(skillChangeList[i].skillId)) :
                    string.Format("失去技能<color=yellow>{0}</color>", SkillData.GetInstance.GetName(skillChangeList[i].skillId));
            }
        }
    }
}
