/*
 * Plays back one round of server-sent action packs as a coroutine on the battle scene, one pack
 * fully finished before the next starts. A first pass folds each run of adjacent packs from the
 * same posId with the same skillId into the earliest pack of the run. A second pass walks the
 * merged list in order. For each pack it updates item-use and cooldown bookkeeping, plays
 * pre-action speech and buffs, then branches on forbid: retreat, failed retreat, summon, or a
 * refused action with a tip on one side, and a performed skill on the other, which moves and
 * animates the 3D model and resolves every target. It reads and writes the shared roles array, the
 * round counters and Log throughout, and yields on nested coroutines so visuals and log lines keep
 * their order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public partial class Battle : GameBase
{



    /// <summary>
    /// 更新战斗动作
    /// </summary>
    IEnumerator UpdateActionList(List<Action_Pack> actionList)
    {
        // A null list skips the whole body, so the coroutine ends at once without touching roles,
        // counters or the log.
        if (actionList != null)
        {
            // An empty list ends the coroutine the same way, before either pass runs.
            if (actionList.Count == 0)
            {
                yield break;
            }
            // Merge pass. The list is edited while it is walked: when a pack is folded into its
            // predecessor it is removed, and the index is stepped back so the pack that shifted
            // into this slot is compared with the same predecessor. Example: packs A, B and C, all
            // posId 3 and skill 500, leave only A, which now carries B's and C's speech, buffs,
            // roles and targets, so the run plays as a single action.
            for (ushort i = 0; i < actionList.Count; i++)
            {
                if (i > 0)
                {
                    // action1 is the surviving pack that absorbs later duplicates, and action2 is
                    // the candidate being folded into it.
                    Action_Pack action1 = actionList[i - 1];
                    Action_Pack action2 = actionList[i];
                    // Only neighbouring packs are compared, so the same actor and skill separated
                    // by another pack stay as two actions.
                    if (action1.posId == action2.posId && action1.skillId == action2.skillId)
                    {
                        // Packs with skill ids from 120000 to 120005 are never merged, so each one
                        // is played as a separate action even when it repeats.
                        if (!(action2.skillId >= 120000 && action2.skillId <= 120005))
                        {
                            // These five skill ids are excluded from merging in the same way.
                            if (action2.skillId != 10001 && action2.skillId != 12001 && action2.skillId != 14001 && action2.skillId != 16001 && action2.skillId != 18001)
                            {
                                // Each of action2's side lists is appended after action1's
                                // matching list, so the merged action plays action1's entries
                                // first and action2's afterwards. The Count checks only skip
                                // appends that would add nothing.
                                if (action2.buffEffectList_aftAction.Count > 0)
                                {
                                    action1.buffEffectList_aftAction.AddRange(action2.buffEffectList_aftAction);
                                }
                                if (action2.buffEffectList_preAction.Count > 0)
                                {
                                    action1.buffEffectList_preAction.AddRange(action2.buffEffectList_preAction);
                                }
                                if (action2.roleList_aftAction.Count > 0)
                                {
                                    action1.roleList_aftAction.AddRange(action2.roleList_aftAction);
                                }
                                if (action2.sayList_aftAction.Count > 0)
                                {
                                    action1.sayList_aftAction.AddRange(action2.sayList_aftAction);
                                }
                                if (action2.sayList_preAction.Count > 0)
                                {
                                    action1.sayList_preAction.AddRange(action2.sayList_preAction);
                                }

                                // Targets are only carried over when action2 has a first target
                                // group that holds at least one target.
                                if (action2.targetLists.Count > 0 && action2.targetLists[0].targetList.Count > 0)
                                {
                                    // The skill data decides how targets merge. If the skill hits
                                    // more than one target, action2's first group joins action1's
                                    // first group, so all of those targets are resolved within one
                                    // swing. Otherwise action2's groups are appended as new
                                    // groups, and the playback loop gives each group its own
                                    // swing. Example: a single-target skill sent twice ends up
                                    // with two groups in action1 and is animated as two
                                    // consecutive attacks.
                                    if (SkillData.GetInstance.GetTargetNumber(action1.skillId) > 1)
                                    {
                                        // Only action2's first group is copied in this branch.
                                        action1.targetLists[0].targetList.AddRange(action2.targetLists[0].targetList);
                                    }
                                    else
                                    {
                                        action1.targetLists.AddRange(action2.targetLists);
                                    }
                                }



                                // Removing action2 shifts every later pack down one slot. The
                                // decrement that follows cancels the loop's increment, so the same
                                // index is checked again against action1. i is at least 1 here, so
                                // the unsigned counter cannot wrap.
                                actionList.Remove(action2);
                                i--;
                            }
                        }
                    }
                }
            }
            // Playback pass over the merged list. Every await inside the loop body finishes before
            // the next pack is taken, so packs never overlap on screen.
            for (ushort i = 0; i < actionList.Count; i++)
            {

                Action_Pack action = actionList[i];
                // A pack whose actor slot is empty is skipped entirely, including its speech,
                // buffs and targets.
                if (roles[action.posId] != null)
                {
                    // Cooldown and item bookkeeping happens only for packs that were actually
                    // performed (forbid 0).
                    if (action.forbid == 0)
                    {
                        // For actors of Type 1, 2 or 5 using a group-12 skill, the same group the
                        // log below reports as an item use, one use is taken from usePropTimes.
                        // The round is then recorded per skill id. A merged run counts as a single
                        // use.
                        if (roles[action.posId].Type == 1 || roles[action.posId].Type == 2 || roles[action.posId].Type == 5)
                        {
                            if (SkillData.GetInstance.GetGroup(action.skillId) == 12)
                            {
                                usePropTimes--;

                                // Ids 110362 to 110371 are folded onto 110361, so they share one
                                // last-used entry. Example: 110365 is stored under 110361, while
                                // 110361 itself and 110372 keep their own ids.
                                int id = action.skillId;
                                if (id > 110361 && id <= 110371)
                                {
                                    id = 110361;
                                }
                                // Type 1 actors record into myRoleToolSkillUseDict, and Types 2
                                // and 5 record into petToolSkillUseDict. A repeated id overwrites
                                // the stored round with curRound instead of adding a second entry.
                                if (roles[action.posId].Type == 1)
                                {
                                    if (myRoleToolSkillUseDict.ContainsKey(id))
                                    {
                                        myRoleToolSkillUseDict[id] = curRound;
                                    }
                                    else
                                    {
                                        myRoleToolSkillUseDict.Add(id, curRound);
                                    }
                                }
                                else
                                {
                                    if (petToolSkillUseDict.ContainsKey(id))
                                    {
                                        petToolSkillUseDict[id] = curRound;
                                    }
                                    else
                                    {
                                        petToolSkillUseDict.Add(id, curRound);
                                    }
                                }
                            }
                        }
                        // For a Type 1 actor, the first entry in myRoleSkillList with the same id
                        // gets lastUseRound set to curRound, but only if its cooldown had passed,
                        // meaning lastUseRound + cool < curRound. Example: last 3 and cool 2 gives
                        // 5; at round 6 it becomes 6, at round 5 it stays 3. The search stops at
                        // the first matching id either way.
                        if (roles[action.posId].Type == 1)
                        {
                            for (ushort j = 0; j < myRoleSkillList.Count; j++)
                            {
                                if (myRoleSkillList[j].id == action.skillId)
                                {
                                    Skill skill = myRoleSkillList[j];
                                    if (skill.lastUseRound + skill.cool < curRound)
                                    {
                                        skill.lastUseRound = curRound;
                                        break;
                                    }
                                    break;
                                }
                            }
                        }
                        else if (roles[action.posId].Type == 0)
                        {
                            // Type 0 actors only count when they stand on the same side as myPos.
                            // Slots 0 to 11 form one side and 12 and up the other. Example: myPos
                            // 3 with posId 7 gives true == true and matches, while posId 15 gives
                            // false == true and is ignored.
                            if (action.posId < 12 == myPos < 12)
                            {
                                // Integer division by 100 drops the last two digits, so every id
                                // in a family maps to one key. Example: 1130042 / 100 gives 11300,
                                // which matches the first case.
                                int pSkill = action.skillId / 100;
                                switch (pSkill)
                                {
                                    case 11300:
                                    case 13300:
                                    case 15300:
                                    case 17300:
                                    case 19300:
                                        // Any of the five families stamps the first skill in
                                        // myRoleSkillList that belongs to any of the five
                                        // families, not necessarily the same one, using the same
                                        // cooldown rule as above. The search stops after that
                                        // first family member.
                                        for (ushort j = 0; j < myRoleSkillList.Count; j++)
                                        {
                                            int id = myRoleSkillList[j].id / 100;
                                            if (id == 11300 || id == 13300 || id == 15300 || id == 17300 || id == 19300)
                                            {
                                                Skill skill = myRoleSkillList[j];

                                                if (skill.lastUseRound + skill.cool < curRound)
                                                {
                                                    skill.lastUseRound = curRound;
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    // Runs when the action was performed or when forbid is 230. Only Type 6 roles
                    // with ModelId "401" or "402" take part, and only while KidMenpai is still
                    // empty. So the first skill from one of the listed pairs fixes a localized
                    // name with a trailing separator, and later skills leave it unchanged.
                    if (action.forbid == 0 || action.forbid == 230)//师徒技能 玉虚言
                    {
                        if (roles[action.posId].Type == 6)
                        {
                            if (roles[action.posId].ModelId == "401" || roles[action.posId].ModelId == "402")
                            {
                                if (string.IsNullOrEmpty(roles[action.posId].KidMenpai))
                                {
                                    // Each branch accepts two adjacent ids. A skill id outside all
                                    // five pairs leaves KidMenpai empty, so a later action can
                                    // still set it.
                                    if (action.skillId == 120101 || action.skillId == 120102)
                                    {
                                        roles[action.posId].KidMenpai = UseEnglish ? "Yuxu, " : "玉虚，";
                                    }
                                    else if (action.skillId == 120111 || action.skillId == 120112)
                                    {
                                        roles[action.posId].KidMenpai = UseEnglish ? "Yuehua, " : "月华，";
                                    }
                                    else if (action.skillId == 120121 || action.skillId == 120122)
                                    {
                                        roles[action.posId].KidMenpai = UseEnglish ? "Chaoyin, " : "潮音，";
                                    }
                                    else if (action.skillId == 120131 || action.skillId == 120132)
                                    {
                                        roles[action.posId].KidMenpai = UseEnglish ? "Huoyun, " : "火云，";
                                    }
                                    else if (action.skillId == 120141 || action.skillId == 120142)
                                    {
                                        roles[action.posId].KidMenpai = UseEnglish ? "Wuchen, " : "无尘，";
                                    }
                                }
                            }
                        }
                    }
                    // Pre-action speech and then pre-action buff effects play for every pack with
                    // a live actor slot, whether it was performed or refused. Each is awaited
                    // before anything else happens.
                    yield return StartCoroutine(UpdateSayList(action.sayList_preAction));
                    yield return StartCoroutine(UpdateBuffEffectList(action.buffEffectList_preAction));

                    // The announcement and log line are written only for performed actions (forbid
                    // 0) and counterattacks (forbid 232) whose skill id is at least 100 and that
                    // have at least one target group.
                    if (action.forbid == 0 || action.forbid == 232)
                    {
                        if (action.skillId >= 100 && action.targetLists != null && action.targetLists.Count > 0)
                        {
                            //TTS 播报攻击
                            if (Global.GetInstance.Fairyland.IsBattleDamage)
                            {
                                // GetTtsPos supplies the position label. It is used both for the
                                // spoken announcement and as the prefix of every log line in this
                                // method.
                                string namePos = GetTtsPos(action.posId);
                                PlatformAdaptManage.GetInstance.PlayQuqueTextSound(namePos + "攻", namePos + " Attack");
                            }
                        

                            // The log line has three formats. Group-12 skills are logged as item
                            // use. Ids 120000 to 120005 are logged as a plain attack or
                            // counterattack with no skill name. All other skills show their name
                            // over the model and are logged with the skill name.
                            if (SkillData.GetInstance.GetGroup(action.skillId) == 12)
                            {
                                String skillName = SkillData.GetInstance.GetName(action.skillId);

                                //使用道具
                                Log = string.Format(UseEnglish ? "{3} {0}{1}</color> used the item <color=yellow>{2}</color>" : "{3}{0}{1}</color>使用道具<color=yellow>{2}</color>", GetRoleNameColor(action.posId), roles[action.posId].Name, skillName, GetTtsPos(action.posId));
                            }
                            else if (action.skillId >= 120000 && action.skillId < 120006)
                            {
                                // forbid 232 marks the pack as a counterattack. It still takes the
                                // performed-action path below, because that path accepts 232 as
                                // well as 0.
                                string at = action.forbid == 232 ? (UseEnglish ? "counterattacked" : "反击") : (UseEnglish ? "attacked" : "攻击");
                                Log = string.Format(UseEnglish ? "{2} {0}{1}</color> {3}" : "{2}{0}{1}</color>{3}", GetRoleNameColor(action.posId), roles[action.posId].Name, GetTtsPos(action.posId), at);
                            }
                            else
                            {
                                // The 0.3 second wait after showing the name over the model keeps
                                // the name readable before the attack animation starts. Items and
                                // plain attacks do not wait here.
                                roles[action.posId].ShowSkillName(action.skillId);
                                string skillName = SkillData.GetInstance.GetName(action.skillId);
                                Log = string.Format(UseEnglish ? "{3} {0}{1}</color> used the skill <color=yellow>{2}</color>" : "{3}{0}{1}</color>使用技能<color=yellow>{2}</color>", GetRoleNameColor(action.posId), roles[action.posId].Name, skillName, GetTtsPos(action.posId));
                                yield return new WaitForSeconds(0.3f);
                            }
                        }
                    }

                    // Refused or special actions: any forbid other than 0 and 232. These packs
                    // never reach the target animation, the after-action lists or UpdateHp at the
                    // end of the performed path.
                    if (action.forbid != 0 && action.forbid != 232)
                    {
                        // forbid 221 is a successful retreat. The model turns 180 degrees, plays
                        // the run animation and a sound, waits 1.5 seconds, then runs 10 units
                        // along z away from its side. Slots above 11 move toward +z and the rest
                        // toward -z. At 20 units per second the run takes about half a second.
                        if (action.forbid == 221)
                        {
                            Transform role = roles[action.posId].Role3D;
                            role.eulerAngles += new Vector3(0, 180, 0);
                            role.GetComponent<Animator>().Play("run0");
                            AudioManager.PlayAudio("Sound/Battle/run", false, role.position, 0, null, null);
                            yield return new WaitForSeconds(1.5f);
                            AudioManager.PlayAudio("Sound/Battle/run1", false, role.position, 0, null, null);
                            Vector3 dest = Vector3.zero;
                            if (action.posId > 11)
                            {
                                dest = role.position + new Vector3(0, 0, 10);
                            }
                            else
                            {
                                dest = role.position + new Vector3(0, 0, -10);
                            }
                            // Vector3.MoveTowards returns the destination itself once it is within
                            // one step, so the equality test is eventually met and the loop ends.
                            while (role.position != dest)
                            {
                                role.position = Vector3.MoveTowards(role.position, dest, 20 * Time.deltaTime);
                                yield return null;
                            }


                    

                            // The retreat log line is built before the branch below, so the same
                            // text is also what gets stored with the battle record.
                            Log = string.Format(UseEnglish ? "{2} {0}{1}</color> has retreated <color=yellow>successfully</color>" : "{2}{0}{1}</color><color=yellow>撤退成功</color>", GetRoleNameColor(action.posId), roles[action.posId].Name, GetTtsPos(action.posId));
                            // When the retreating slot is the local player's own position, the
                            // battle is stored unless isReplay is 1. QuitBattle then runs with a
                            // callback that invokes every entry of callbackList and, outside PvP
                            // with RoleLv at most 40, loads the "BattleLose" scene. The coroutine
                            // stops, so any later packs in the list are never played.
                            if (action.posId == myPos)
                            {
                                if (isReplay != 1)
                                {
                                    // The record receives the retreat log line, the battle pack
                                    // and roundDataList as they stand at this point.
                                    Global.GetInstance.Fairyland.AddBattleRem(Log, pack, roundDataList);
                                }
                                GameEnvironment.GetInstance.QuitBattle(() =>
                                {
                                    if (callbackList != null)
                                    {
                                        foreach (Action callback in callbackList)
                                        {
                                            callback();
                                        }
                                    }
                                    if (!isPvp && Global.GetInstance.Fairyland.RoleLv <= 40)
                                    {
                                        GameEnvironment.GetInstance.LoadScene("BattleLose");
                                    }
                                });
                                yield break;
                            }
                            else
                            {
                                // Any other retreating slot is removed with DelRole. Nothing else
                                // in this iteration reads that slot afterwards.
                                DelRole(action.posId);
                            }
                        }
                        else
                        {
                            // forbid 222 is a failed retreat. The model turns and runs as for a
                            // success, then plays "dead" for 2 seconds and returns to "atkidle"
                            // facing its original direction, staying in its slot.
                            if (action.forbid == 222)
                            {
                                Transform role = roles[action.posId].Role3D;
                                role.eulerAngles += new Vector3(0, 180, 0);
                                role.GetComponent<Animator>().Play("run0");
                                AudioManager.PlayAudio("Sound/Battle/run", false, role.position, 0, null, null);
                                yield return new WaitForSeconds(1.5f);
                                AudioManager.PlayAudio("Sound/Battle/run2", false, role.position, 0, null, null);
                                role.GetComponent<Animator>().Play("dead");
                                //逃跑失败
                                Log = string.Format(UseEnglish ? "{2} {0}{1}</color> has retreated <color=red>failed</color>" : "{2}{0}{1}</color><color=red>撤退失败</color>", GetRoleNameColor(action.posId), roles[action.posId].Name, GetTtsPos(action.posId));
                                yield return new WaitForSeconds(2f);
                                role.GetComponent<Animator>().Play("atkidle");
                                role.eulerAngles += new Vector3(0, -180, 0);
                            }
                            else if (action.forbid == 223)
                            {
                                // forbid 223 is a summon. The pack's after-action role list is
                                // played here, right after the summon sound, because the
                                // after-action lists at the end of the performed path are never
                                // reached on this branch.
                                AudioManager.PlayAudio("Sound/Battle/callpet", false, roles[action.posId].Role3D, 0, null, null, false);
                                yield return StartCoroutine(UpdateRoleList(action.roleList_aftAction));
                                Log = string.Format(UseEnglish ? "{2} {0}{1}</color> has summoned the pet" : "{2}{0}{1}</color>召唤宠物", GetRoleNameColor(action.posId), roles[action.posId].Name, GetTtsPos(action.posId));

                                // After the summon, the post-action buff changes of the first
                                // target are applied, but only when a first target group with at
                                // least one target exists.
                                if (action.targetLists != null && action.targetLists.Count > 0 && action.targetLists[0].targetList != null && action.targetLists[0].targetList.Count > 0)
                                {
                                    yield return StartCoroutine(UpdateBuffChangeList(action.targetLists[0].targetList[0].buffChangeList_aftAction));
                                }
                            }
                            else
                            {
                                // Every other forbid code plays the refusal sound, except 43 and
                                // 230, which stay silent.
                                if (action.forbid != 43 && action.forbid != 230)
                                {
                                    AudioManager.PlayAudio("Sound/Battle/forbid", false, roles[action.posId].Role3D, 0, null, null, false);
                                }
                                // Tips are shown only when the actor is Type 1 or 2. Codes 210 to
                                // 219, 221 to 223 and 230 are deliberately silent. Code 228 goes
                                // through Msg instead of LogForbidTips. Any code not listed falls
                                // to default and shows nothing.
                                if (roles[action.posId] != null && (roles[action.posId].Type == 1 || roles[action.posId].Type == 2))
                                {
                                    switch (action.forbid)
                                    {
                                        case 210:
                                        case 211:
                                        case 212:
                                        case 213:
                                        case 214:
                                        case 215:
                                        case 216:
                                        case 217:
                                        case 218:
                                        case 219:
                                        case 221:
                                        case 222:
                                        case 223:
                                        case 230:
                                            break;
                                        case 32:
                                            LogForbidTips("不能对隐身目标使用此技能", "This skill cannot be used against stealthed targets.");
                                            break;
                                        case 33:
                                            LogForbidTips("休息或眩晕状态无法使用技能", "Skills cannot be used while in a state of rest or dizziness.");
                                            break;
                                        case 34:
                                            LogForbidTips("金系封印状态无法使用金系技能", "Gold-based skills cannot be used when the gold-based seal is active.");
                                            break;
                                        case 35:
                                            LogForbidTips("木系封印状态无法使用木系技能", "Wood-based skills cannot be used when the wood-based seal is active.");
                                            break;
                                        case 36:
                                            LogForbidTips("水系封印状态无法使用水系技能", "Water-based skills cannot be used when the water-based seal is active.");
                                            break;
                                        case 37:
                                            LogForbidTips("火系封印状态无法使用火系技能", "Fire-based skills cannot be used when the fire-based seal is active.");
                                            break;
                                        case 38:
                                            LogForbidTips("土系封印状态无法使用土系技能", "Earth-based skills cannot be used when the earth-based seal is active.");
                                            break;
                                        case 39:
                                            LogForbidTips("封印状态无法使用技能", "Skills cannot be used in a sealed state.");
                                            break;
                                        case 40:
                                            LogForbidTips("沉默状态无法使用技能", "Skills cannot be used in a silent state.");
                                            break;
                                        case 41:
                                            LogForbidTips("休息或眩晕状态无法使用技能", "Skills cannot be used while in a state of rest or dizziness.");
                                            break;
                                        case 42:
                                            LogForbidTips("无法使用道具", "The item cannot be used.");
                                            break;
                                        case 200:
                                        case 220:
                                            LogForbidTips("没有技能目标", "No skill objectives available.");
                                            break;
                                        case 201:
                                            LogForbidTips("当前血气不满足技能使用要求", "The current HP does not meet the requirements for using this skill.");
                                            break;
                                        case 202:
                                        case 203:
                                            LogForbidTips("当前血气过低，无法使用技能", "The current HP is too low to use this skill.");
                                            break;
                                        case 204:
                                            LogForbidTips("当前真气过低，无法使用技能", "The current MP is too low to use this skill.");
                                            break;
                                        case 205:
                                        case 206:
                                            LogForbidTips("当前斗气过低，无法使用技能", "The current EP is too low to use this skill.");
                                            break;
                                        case 207:
                                            LogForbidTips("技能还未准备好", "The skill is not yet ready.");
                                            break;
                                        case 208:
                                            LogForbidTips("只能对配偶使用", "The skill can only be used with your spouse.");
                                            break;
                                        case 209:
                                            LogForbidTips("本场战斗使用道具次数已达上限", "The number of times items have been used in this battle has reached the maximum limit.");
                                            break;
                                        case 224:
                                            LogForbidTips("目标没有阵亡，不能复活目标", "The target was not killed, and therefore cannot be revived.");
                                            break;
                                        case 225:
                                            LogForbidTips("目标已经阵亡，不能对其使用道具", "The target has been killed; therefore, it is not possible to use this item on it.");
                                            break;
                                        case 226:
                                            LogForbidTips("目标没有阵亡，不能对其使用道具", "The target has not been killed; therefore, it is not possible to use this item on it.");
                                            break;
                                        case 227:
                                            LogForbidTips("无法对目标使用技能或道具", "It is not possible to use skills or items on the target.");
                                            break;
                                        case 228:
                                            Msg("数据错误—228", "Data error - 228");
                                            break;
                                        case 229:
                                            LogForbidTips("没有宠物或子女", "No pets or children.");
                                            break;
                                        case 231:
                                            LogForbidTips("目标处于追魂状态，不能被复活", "The target is in a state of being “haunted” and cannot be revived.");
                                            break;
                                        default:

                                            break;
                                    }
                                }
                            }
                            // Every refused path except a successful retreat shows the pack's own
                            // hpChange over the actor. It then sets current HP, MP and EP straight
                            // from the pack, with none of the UpdateHp animation that performed
                            // actions use.
                            roles[action.posId].ShowDamage(action.hpChange);
                            roles[action.posId].CurHp = action.hp;
                            roles[action.posId].CurMp = action.mp;
                            roles[action.posId].CurEp = action.ep;
                        }
                    }
                    else if (roles[action.posId] != null)
                    {
                        roles[action.posId].CurMp = action.mp;
                        roles[action.posId].CurEp = action.ep;

                        // Skill ids below 100, or packs with no non-empty first target group, skip
                        // all movement and animation. They still run the HP update and
                        // after-action lists that follow.
                        if (action.skillId >= 100)
                        {
                            if (action.targetLists != null && action.targetLists.Count > 0 && action.targetLists[0].targetList != null && action.targetLists[0].targetList.Count > 0)
                            {
                                // Skill ids from 11201 to 11299 pause the background music. It is
                                // resumed once every target group has been resolved.
                                if (action.skillId > 11200 && action.skillId < 11300)
                                {
                                    AudioManager.PauseBgMusic();
                                }
                                Transform role = roles[action.posId].Role3D;
                                // pos keeps the starting point so the actor can run back to it
                                // after a melee approach.
                                Vector3 pos = role.position;


                                // The skill voice is picked by Sex: 0 uses GetFVoice and 1 uses
                                // GetMVoice. Any other value leaves voice null. A null voice or
                                // "0" means the skill has no voice, and each swing then uses the
                                // model's attack sound instead.
                                string voice = null;
                                if (roles[action.posId].Sex == 0)
                                {
                                    voice = SkillData.GetInstance.GetFVoice(action.skillId);
                                }
                                else if (roles[action.posId].Sex == 1)
                                {
                                    voice = SkillData.GetInstance.GetMVoice(action.skillId);
                                }
                                if (voice != null && !voice.Equals("0"))
                                {
                                    if (SkillData.GetInstance.GetReverb(action.skillId))
                                    {
                                        // When the skill data asks for reverb, the spawned audio
                                        // object gets an AudioReverbFilter with the Generic preset
                                        // before it plays.
                                        AudioManager.PlayAudio(string.Format("Voice/Skill/{0}", voice), true, role, 0, null, (obj) => { obj.gameObject.AddComponent<AudioReverbFilter>().reverbPreset = AudioReverbPreset.Generic; }, false);
                                    }
                                    else
                                    {
                                        AudioManager.PlayAudio(string.Format("Voice/Skill/{0}", voice), true, role, 0, null, null, false);
                                    }
                                }

                                // usePos 0 keeps the actor in place. 1 runs to the "Pos0" child of
                                // rolePos. 2 runs to the first target and stops 1 unit short on
                                // the attacker's side: minus 1 on z for target slots above 11,
                                // plus 1 otherwise. With any other value, or an empty first target
                                // slot, dest stays Vector3.zero.
                                byte usePos = 0;
                                if(action.skillId != 0)
                                {
                                    usePos = SkillData.GetInstance.GetUsePos(action.skillId);
                                }

                                Vector3 dest;
                                if (usePos != 0)
                                {
                                    dest = Vector3.zero;
                                    if (usePos == 1)
                                    {
                                        dest = rolePos.Find("Pos0").position;
                                    }
                                    else if (usePos == 2)
                                    {
                                        if (action.targetLists.Count > 0 && action.targetLists[0].targetList.Count > 0 && roles[action.targetLists[0].targetList[0].posId] != null)
                                        {
                                            if (action.targetLists[0].targetList[0].posId > 11)
                                            {
                                                dest = roles[action.targetLists[0].targetList[0].posId].Role3D.position + new Vector3(0, 0, -1);
                                            }
                                            else
                                            {
                                                dest = roles[action.targetLists[0].targetList[0].posId].Role3D.position + new Vector3(0, 0, 1);
                                            }
                                        }
                                    }

                                    role.GetComponent<Animator>().Play("run0");
                                    // Footstep clips play while the model runs at 20 units per
                                    // second. The loop yields one frame per step until the model
                                    // reaches dest exactly.
                                    AudioManager.PlayAudio(new string[] { "Sound/Pace/grass1", "Sound/Pace/grass2", "Sound/Pace/grass3" }, false, role, 0, 2f);
                                    while (role.position != dest)
                                    {
                                        role.position = Vector3.MoveTowards(role.position, dest, 20 * Time.deltaTime);
                                        yield return null;
                                    }
                                }

                                // One pass per target group. Each group gets its own swing, effect
                                // and damage resolution, in list order. Merged single-target
                                // repeats therefore play as consecutive attacks.
                                for (byte j = 0; j < action.targetLists.Count; j++)
                                {
                                    // A group whose first target has isTraceHit is a pursuit. When
                                    // the actor already approached in melee (usePos 2), it
                                    // announces the pursuit, logs it and runs to that group's
                                    // first target before swinging, using the same 1-unit offset
                                    // rule as the first approach. With other usePos values the
                                    // flag changes nothing.
                                    if (action.targetLists[j].targetList[0].isTraceHit)
                                    {
                                        if (usePos == 2)
                                        {
                                            if (Global.GetInstance.Fairyland.IsBattleDamage)
                                            {
                                                PlatformAdaptManage.GetInstance.PlayQuqueTextSound("追击", "Pursuit");
                                            }

                                            Log = string.Format(UseEnglish ? "{2} {0}{1}</color> began the pursuit" : "{2}{0}{1}</color>开始追击", GetRoleNameColor(action.posId), roles[action.posId].Name, GetTtsPos(action.posId));
                                            dest = Vector3.zero;
                                            ushort posid = action.targetLists[j].targetList[0].posId;
                                            if (roles[action.targetLists[j].targetList[0].posId] != null)
                                            {
                                                if (posid > 11)
                                                {
                                                    dest = roles[action.targetLists[j].targetList[0].posId].Role3D.position + new Vector3(0, 0, -1);
                                                }
                                                else
                                                {
                                                    dest = roles[action.targetLists[j].targetList[0].posId].Role3D.position + new Vector3(0, 0, 1);
                                                }
                                            }
                                            role.GetComponent<Animator>().Play("run0");
                                            AudioManager.PlayAudio(new string[] { "Sound/Pace/grass1", "Sound/Pace/grass2", "Sound/Pace/grass3" }, false, role, 0, 2f);
                                            while (role.position != dest)
                                            {
                                                role.position = Vector3.MoveTowards(role.position, dest, 20 * Time.deltaTime);
                                                yield return null;
                                            }

                                        }

                                       



                                    }
                                    // The animation name is looked up per group index, and Play
                                    // with layer 0 and time 0 restarts it from the first frame.
                                    // This keeps consecutive swings with the same clip visible.
                                    string ac = SkillData.GetInstance.GetSkillAction(action.skillId, j);



                                    role.GetComponent<Animator>().Play(ac, 0, 0);
                                    // The attack grunt from model data is used only when the skill
                                    // has no voice of its own, and "0" from model data means no
                                    // grunt.
                                    if (voice == null || voice.Equals("0"))
                                    {
                                        string voice1 = ModelData.GetInstance.GetAtkSound(ac, roles[action.posId].ModelId);
                                        if (!string.Equals(voice1, "0"))
                                        {
                                            AudioManager.PlayAudio(string.Format("Voice/Atk/{0}", voice1), true, roles[action.posId].Role3D, 0, null, null, false);
                                        }
                                    }
                                    // delatTime is the model-specific delay before the hit lands.
                                    // houyaoTime is the skill's damage time parsed from its string
                                    // form and scaled by 0.1. Example: "5" gives a 0.5 second
                                    // pause between the effect and the damage.
                                    float delatTime = ModelData.GetInstance.GetAtkEffectTime(roles[action.posId].ModelId, ac);

                                    float houyaoTime = float.Parse(SkillData.GetInstance.GetDamageTime(action.skillId, j)) * 0.1f;

                                    // Only the first target flagged isProtected is used.
                                    // protectTasks is created only when such a target exists, so
                                    // it stays null for unprotected groups.
                                    var protectTarget = action.targetLists[j].targetList.Find(x => x.isProtected == true);//被保护人
                                    List<Coroutine> protectTasks = protectTarget == null ? null : new List<Coroutine>(); 

                                    // Setup loop, before the effect. For each target it queues the
                                    // position label for speech, raises a defence pose on
                                    // defending targets about to lose HP, and starts the
                                    // protector's move.
                                    for (byte k = 0; k < action.targetLists[j].targetList.Count; k++)
                                    {
                                        var target = action.targetLists[j].targetList[k];

                                        if (Global.GetInstance.Fairyland.IsBattleDamage)
                                        {
                                            PlatformAdaptManage.GetInstance.PlayQuqueTextSound(GetTtsPos(target.posId), PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT,true);
                                        }


                                        if (target.isDefence && target.hpChange < 0 && roles[target.posId] != null)
                                        {
                                            roles[target.posId].Role3D.GetComponent<Animator>().Play("defence");
                                        }

                                        if(target.isProtecter && protectTarget != null)
                                        {
                                            Transform source = roles[target.posId].Role3D;
                                            Vector3 protectDest = roles[protectTarget.posId].Role3D.position + new Vector3(0, 0, 0.5f);

                                            // The protector's move runs alongside the attack. It
                                            // heads for a point 0.5 units along z from the
                                            // protected target and is given delatTime +
                                            // houyaoTime, the time until damage resolves. It is
                                            // awaited after the whole group is resolved.
                                            protectTasks.Add(StartCoroutine(ProtecteAction(source, protectDest, (delatTime + houyaoTime))));
                                            Log = string.Format(UseEnglish ? "{3} {0}{1}</color> protects {4} {2}{5}</color>" : "{3}{0}{1}</color>保护了{4}{2}{5}</color>", GetRoleNameColor(target.posId), roles[target.posId].Name, GetRoleNameColor(protectTarget.posId), GetTtsPos(target.posId), GetTtsPos(protectTarget.posId), roles[protectTarget.posId].Name);
                                        }
                                    }
                           

                                    // Fixed order: wait for the hit moment, play the skill effect
                                    // and wait for it to finish, wait the damage delay, then
                                    // resolve targets.
                                    yield return new WaitForSeconds(delatTime);

                                    //攻击动作，待机结束时，出现攻击效果
                                    yield return StartCoroutine(ShowSkillEffect(action.posId, role, action.skillId, action.targetLists[j].targetList, j));

                                    yield return new WaitForSeconds(houyaoTime);

                                    // Resolution loop. Targets whose slot has become empty are
                                    // skipped entirely, buff and speech lists included.
                                    for (byte k = 0; k < action.targetLists[j].targetList.Count; k++)
                                    {
                                        ActionTarget_Pack target = action.targetLists[j].targetList[k];
                                        if (roles[target.posId] != null)
                                        {
                                            string log = string.Format(UseEnglish ? "{2} {0}{1}</color>" : "{2}{0}{1}</color>", GetRoleNameColor(target.posId), roles[target.posId].Name, GetTtsPos(target.posId));

                                            // A dodge plays the miss sound and steps 1 unit back
                                            // and returns, at speed 20 each way, without waiting.
                                            // Slots above 11 step toward +z and the rest toward
                                            // -z. HP, MP and EP are left untouched, but the buff
                                            // and speech lists below still play.
                                            if (target.isDuck)
                                            {
                                                Transform trans = roles[target.posId].Role3D;
                                                AudioManager.PlayAudio("Sound/Battle/miss", false, trans.position, 0, null, null);
                                                var ori = trans.position;
                                                Vector3 duckDest =  target.posId > 11 ?
                                                    trans.position + new Vector3(0, 0, 1) :
                                                    trans.position + new Vector3(0, 0, -1);
                                                AnimationMethod.GetInstance.Move(trans, duckDest, 20,
                                                    () =>
                                                    {
                                                        AnimationMethod.GetInstance.Move(trans, ori, 20,
                                                        null);
                                                    }
                                                        );

                                                log += UseEnglish ? " avoided the attack" : "闪避了攻击";
                                                Log = log;
                                            }
                                            else
                                            {
                                                // A crit plays its sound. A target that survives a
                                                // crit also plays "down" and the coroutine waits
                                                // Delay before the hit reaction.
                                                if (target.isCrits)
                                                {
                                                    AudioManager.PlayAudio("Sound/Battle/DownAndJump", false, roles[target.posId].Role3D.position, 0, null, null);
                                                    if (!target.isDead)
                                                    {
                                                        roles[target.posId].Role3D.GetComponent<Animator>().Play("down");
                                                        yield return Delay;
                                                    }
                                                }
                                                // On damage, a defender returns to "atkidle". Others
                                                // play "hit", except a crit target that survives,
                                                // which keeps its "down" pose. Block and protection
                                                // only add log text and their own sounds.
                                                if (target.hpChange < 0)
                                                {
                                                    if (target.isDefence)
                                                    {
                                                        roles[target.posId].Role3D.GetComponent<Animator>().Play("atkidle");
                                                        log += UseEnglish ? " defended against the attack," : "防御了攻击，";
                                                        AudioManager.PlayAudio("Sound/Battle/defence", false, roles[target.posId].Role3D.position, 0, null, null);
                                                    }
                                                    else if (target.isCrits == false || target.isDead) //友方暴击死亡不显示hit
                                                    {
                                                        roles[target.posId].Role3D.GetComponent<Animator>().Play("hit");
                                                    }
                                                    if (target.isBlock)
                                                    {
                                                        log += UseEnglish ? " blocked the attack," : "格挡了攻击，";
                                                        AudioManager.PlayAudio("Sound/Battle/block", false, roles[target.posId].Role3D.position, 0, null, null);
                                                    }
                                                    if (target.isProtected)
                                                    {
                                                        log += UseEnglish ? " was protected," : "被保护，";
                                                        AudioManager.PlayAudio("Sound/Battle/protect", false, roles[target.posId].Role3D.position, 0, null, null);
                                                    }
                                                    // ModelId must parse as an integer here. Models
                                                    // below 11 use shared hit voices chosen by Sex:
                                                    // Gbeat for 0 and Bbeat for anything else. Other
                                                    // models use a per-model prefix from ModelData,
                                                    // where "0" means none. The suffix is hitType + 1,
                                                    // so hitType 0 plays clip 1.
                                                    if (int.Parse(roles[target.posId].ModelId) < 11)
                                                    {
                                                        //受击语音
                                                        if (roles[target.posId].Sex == 0)
                                                        {
                                                            AudioManager.PlayAudio(string.Format("Voice/Beat/Gbeat{0}", (target.hitType + 1)), true, roles[target.posId].Role3D.position, 0, null, null);
                                                        }
                                                        else
                                                        {
                                                            AudioManager.PlayAudio(string.Format("Voice/Beat/Bbeat{0}", (target.hitType + 1)), true, roles[target.posId].Role3D.position, 0, null, null);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string voice1 = ModelData.GetInstance.GetHitSound(roles[target.posId].ModelId);
                                                        if (!string.Equals(voice1, "0"))
                                                        {
                                                            AudioManager.PlayAudio(string.Format("Voice/Beat/{0}{1}", voice1, (target.hitType + 1)), true, roles[target.posId].Role3D.position, 0, null, null);
                                                        }
                                                    }
                                                }
                                                if (target.isCrits)
                                                {
                                                    log += UseEnglish ? " was hit by a critical attack," : "被暴击，";
                                                   
                                                }
                                                // The damage number is shown with the crit flag, and
                                                // the log shows the positive amount: hpChange -120
                                                // is written as 120. A protector's line says it took
                                                // the damage on someone else's behalf, and anyone
                                                // else's says it suffered the damage.
                                                if (target.hpChange < 0)
                                                {
                                                    roles[target.posId].ShowDamage(target.hpChange, target.isCrits);
                                                    if (UseEnglish)
                                                    {
                                                        if (target.isProtecter)
                                                        {
                                                            log += string.Format(" inflicted <color=red>{0}</color> points of damage", (target.hpChange * -1));
                                                        }
                                                        else
                                                        {
                                                            log += string.Format(" suffered <color=red>{0}</color> points of damage", (target.hpChange * -1));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (target.isProtecter)
                                                        {
                                                            log += string.Format("承担了<color=red>{0}</color>伤害", (target.hpChange * -1));
                                                        }
                                                        else
                                                        {
                                                            log += string.Format("受到<color=red>{0}</color>伤害", (target.hpChange * -1));
                                                        }
                                                    }
                                                    
                                                    Log = log;
                                                    // UpdateHp is started without waiting, so the bar
                                                    // drains while the next target resolves. Targets
                                                    // marked dead get no UpdateHp call here.
                                                    if (!target.isDead) {
                                                        StartCoroutine(UpdateHp(target.posId, target.hp));
                                                    }
                                                }
                                                else if (target.hpChange > 0)
                                                {
                                                    // A positive change flagged getHp is life drain. The
                                                    // log line is rebuilt around the attacker
                                                    // (action.posId) rather than the target, replacing
                                                    // the target prefix built above.
                                                    if (target.getHp)
                                                    {
                                                        AudioManager.PlayAudio(string.Format("Sound/Buff/{0}", 6), false, roles[target.posId].Role3D, 0, null, null, false);
                                                        Log = string.Format(UseEnglish ? "{3} {0}{1}</color> sucked <color=#00ff00>{2}</color> HP" : "{3}{0}{1}</color>吸取<color=#00ff00>{2}</color>血气", GetRoleNameColor(action.posId), roles[action.posId].Name, target.hpChange, GetTtsPos(action.posId));
                                                        if (Global.GetInstance.Fairyland.IsBattleDamage)
                                                        {
                                                            PlatformAdaptManage.GetInstance.PlayQuqueTextSound(string.Format("吸血{0}", target.hpChange), string.Format("Suck {0}", target.hpChange));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // A heal on a target with CurHp above 0 is logged.
                                                        // Skill types 0 and 1 are worded as absorbing the
                                                        // attack and recovering HP, and other types as plain
                                                        // recovery. A target at 0 HP or below gets no heal
                                                        // log line.
                                                        if (roles[target.posId].CurHp > 0)
                                                        {
                                                            byte skillType = SkillData.GetInstance.GetSkillType(action.skillId);
                                                            if (UseEnglish)
                                                            {
                                                                if (skillType == 0 || skillType == 1)
                                                                {
                                                                    log += string.Format(" absorbed the attack and recovered <color=#00ff00>{0}</color> HP", target.hpChange);
                                                                }
                                                                else
                                                                {
                                                                    log += string.Format(" recovered <color=#00ff00>{0}</color> HP", target.hpChange);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (skillType == 0 || skillType == 1)
                                                                {
                                                                    log += string.Format("吸收了攻击，恢复<color=#00ff00>{0}</color>血气", target.hpChange);
                                                                }
                                                                else
                                                                {
                                                                    log += string.Format("恢复<color=#00ff00>{0}</color>血气", target.hpChange);
                                                                }
                                                            }

                                                            Log = log;
                                                        }
                                                    }
                                                    // A target still at 0 HP or below gets UpdateHp with
                                                    // the extra arguments null and 50, and no number is
                                                    // shown. A living target shows the heal number and a
                                                    // plain UpdateHp. Neither call is awaited.
                                                    if (roles[target.posId].CurHp <= 0)
                                                    {
                                                        StartCoroutine(UpdateHp(target.posId, target.hp, null, 50));
                                                    }
                                                    else
                                                    {
                                                        roles[target.posId].ShowDamage(target.hpChange, target.isCrits);
                                                        StartCoroutine(UpdateHp(target.posId, target.hp));
                                                    }
                                                }

                                                // MP and EP come from the target's own pack, on
                                                // every non-dodge result.
                                                if (roles[target.posId] != null)
                                                {
                                                    roles[target.posId].CurMp = target.mp;
                                                    roles[target.posId].CurEp = target.ep;
                                                }
                                            }
                                            // After each target, its buff changes (given the
                                            // attacker's posId), then its on-get buff effects,
                                            // then its on-get speech are each awaited. Their
                                            // results appear before the next target is resolved.
                                            yield return StartCoroutine(UpdateBuffChangeList(target.buffChangeList_aftAction, action.posId));
                                            yield return StartCoroutine(UpdateBuffEffectList(target.buffEffectList_onGet));
                                            yield return StartCoroutine(UpdateSayList(target.sayList_onGet));
                                        }

                                    }

                                    // Yielding a Coroutine waits until it has finished. So the
                                    // group ends only after every protector's move completes, and
                                    // the next group cannot start while a protector is still
                                    // moving.
                                    if(protectTasks != null)
                                    {
                                        foreach(var task in protectTasks)
                                        {
                                            yield return task;
                                        }
                                    }

                                }

                                
                                // Uses the same 11201 to 11299 range as the pause above, so the
                                // background music resumes only for skills that paused it.
                                if (action.skillId > 11200 && action.skillId < 11300)
                                {
                                    AudioManager.PlayBgMusic();
                                }

                                // Only a living actor returns. If it moved, it turns 180 degrees,
                                // runs back to the saved start point and turns back. It then
                                // returns to "atkidle". An actor at 0 HP or below stays where it
                                // ended up.
                                if (roles[action.posId].CurHp > 0)
                                {
                                    if (usePos != 0)
                                    {
                                        role.Rotate(Vector3.up, 180);
                                        role.GetComponent<Animator>().Play("run0");

                                        AudioManager.PlayAudio(new string[] { "Sound/Pace/grass1", "Sound/Pace/grass2", "Sound/Pace/grass3" }, false, role, 0, 2f);
                                        while (role.position != pos)
                                        {
                                            role.position = Vector3.MoveTowards(role.position, pos, 20 * Time.deltaTime);
                                            yield return null;
                                        }
                                        role.Rotate(Vector3.up, -180);
                                    }
                                    role.GetComponent<Animator>().Play("atkidle");
                                }
                            }
                        }

                        // Ending steps for every performed pack, including skill ids below 100.
                        // The actor's own hpChange is shown and its HP bar update is awaited, with
                        // an extra second when that change is non-zero. Then after-action buff
                        // effects, role changes and speech play in that order, followed by a 0.3
                        // second gap before the next pack.
                        roles[action.posId].ShowDamage(action.hpChange);
                        yield return StartCoroutine(UpdateHp(action.posId, action.hp));
                        if (action.hpChange != 0)
                        {
                            yield return new WaitForSeconds(1f);
                        }
                        yield return StartCoroutine(UpdateBuffEffectList(action.buffEffectList_aftAction));
                        yield return StartCoroutine(UpdateRoleList(action.roleList_aftAction));
                        yield return StartCoroutine(UpdateSayList(action.sayList_aftAction));
                        yield return new WaitForSeconds(0.3f);
                    }
                }

            }
        }
    }


}
