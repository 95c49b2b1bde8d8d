/*
 * Runs the player's side of a battle turn: the role and pet command buttons put a command code,
 * parameter and target into shared fields (cmd, cmdParam, cmdDest and petCmd, petCmdParam,
 * petCmdDest), and SetTargetShow makes fighters clickable so a click fills in the target.
 * OnRoleCmdEnd hands off to the pet menu while the pet has HP. Otherwise, and always after the
 * pet's choice through OnPetCmdEnd, SendCmd sends both commands in one BattleEnc.BattleRound call
 * and remembers them as auto skills. The roles array uses slots 0-11 for the player's side and
 * 12-23 for enemies, and the pet's slot is myPos - 6. The rest handles the auto toggle, team chat
 * announcements, packed environment values with their two ambient audio sources, adding and
 * removing fighters and skills, and an HP coroutine that plays death and revival.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public partial class Battle : GameBase
{
    /// <summary>
    /// Starts the role's protect command: the player then picks a friendly target other than
    /// themself.
    /// </summary>
    void OnProtect()
    {
        if (roles[myPos] == null)
        {
            return;
        }

        // With buff 28 the prompt says protection is impossible while resting. Confirming records
        // a defence command and ends the role's turn, and cancelling leaves the menu open.
        if (roles[myPos].HasBuff(28))
        {
            GameBase.CreateMakeSure("休息状态无法保护，但可以使用道具或召唤宠物，你确定要继续无效操作吗？", () =>
            {
                cmd = (int)RoleAction.defence; OnRoleCmdEnd();
               
            }, null, "Protection cannot be activated in the resting state, but you can use items or summon pets. Do you want to continue invalid operation?", false);
            return;
        }

        // The SetTargetShow arguments mean show, own side, role not pet, exclude the caster, no
        // spouse restriction. A click on a valid ally then sets cmdDest and calls OnRoleCmdEnd.
        cmd = (int)RoleAction.protect;
        transform.Find("Handle").gameObject.SetActive(false);
        cancelBtn.gameObject.SetActive(true);
        SetTargetShow(true, false, false, true, false);
        // Listeners are cleared first so handlers left by an earlier protect or attack don't
        // stack. Cancel hides the highlights and returns to the role menu layer.
        cancelBtn.onClick.RemoveAllListeners();
        cancelBtn.onClick.AddListener(() =>
        {
            SetTargetShow(false, false, false, false, false);
            cancelBtn.gameObject.SetActive(false);
            transform.Find("Handle").gameObject.SetActive(true);
            JumpToLayer(roleHandleMenuId);
        });
    }

    /// <summary>
    /// Opens the pet list for a summon command; the command code and target are set only after
    /// every refusal check has passed.
    /// </summary>
    void OnCallPet()
    {
        if (roles[myPos] == null)
        {
            return;
        }
        // On map 15, or on map 254 with FubenId 6, summoning is refused before any menu changes.
        if (Global.GetInstance.Fairyland.CurMapId == 15 || (Global.GetInstance.Fairyland.CurMapId == 254 && Global.GetInstance.Fairyland.FubenId == 6))
        {
            GameBase.Msg("此战斗无法召唤宠物", "In this battle, it is not possible to summon pets.", true);
            return;
        }

        if (petList.Count == 0)
        {
            GameBase.Msg("你没有可召唤宠物", "You don’t have any pets that you can summon.", true);
            return;
        }

        // If auto mode is on (unAutoBtn visible), its click handler is fired so the player can
        // pick manually.
        if (unAutoBtn.gameObject.activeInHierarchy)
        {
            unAutoBtn.onClick.Invoke();
        }

        petListWarpContent.ClearAll();

        // The list is sized by Fairyland.PetCount() and scrolled back to its first item.
        petListWarpContent.Init(Global.GetInstance.Fairyland.PetCount(), 0);

        petListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);

        transform.Find("PetList").gameObject.SetActive(true);

        JumpToLayer(petListMenuId);

        cmd = (int)RoleAction.call;
        // A summon targets the caster's own slot, so cmdDest is myPos rather than a clicked
        // fighter.
        cmdDest = myPos;
    }

    /// <summary>
    /// Asks for confirmation and only then records the quit code and ends the pet's turn; declining
    /// changes nothing.
    /// </summary>
    void OnPetQuit()
    {
        GameBase.CreateMakeSure("你确定要让你的宠物撤离战场吗？", () =>
        {
            petCmd = (int)PetAction.quit; OnPetCmdEnd();
        }, null, "Are you sure you want to let your pet retreat?", false);
    }

    /// <summary>
    /// Opens the pet skill list. Only the command code is set here, and petCmdParam and petCmdDest
    /// are left untouched by this method.
    /// </summary>
    void OnPetSkill()
    {
        if (petSkillList.Count == 0)
        {
            GameBase.Msg("你的宠物没有可使用技能", "Your pet does not have any available skills.", true);
            return;
        }

        petSkillListWarpContent.ClearAll();

        petSkillListWarpContent.Init(petSkillList.Count, 0);

        petSkillListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);

        transform.Find("PetSkillList").gameObject.SetActive(true);

        JumpToLayer(petSkillListMenuId);

        petCmd = (int)PetAction.skill;

    }

    /// <summary>
    /// Turns the pet's basic attack into a skill command whose id comes from the pet. Pets 401 and
    /// 402 use exp * 2000 + 8001, so exp 2 gives 12001; any other pet uses 120000 + petType, so
    /// petType 3 gives 120003.
    /// </summary>
    void OnPetAttack()
    {
        petCmd = (int)PetAction.skill;

        if (curPet.id==401 || curPet.id == 402)
        {
            petCmdParam = curPet.exp * 2000 + 8001;
        }
        else
        {
            petCmdParam = 120000 + curPet.petType;
        }

        transform.Find("PetHandle").gameObject.SetActive(false);
        cancelBtn.gameObject.SetActive(true);
        // Shows enemy targets with isPet true, so a click sets petCmdDest and calls OnPetCmdEnd,
        // which sends the round.
        SetTargetShow(true, true, true, false, false);
        cancelBtn.onClick.RemoveAllListeners();
        cancelBtn.onClick.AddListener(() =>
        {
            SetTargetShow(false, true, true, false, false);
            cancelBtn.gameObject.SetActive(false);
            transform.Find("PetHandle").gameObject.SetActive(true);
            JumpToLayer(petHandleMenuId);
        });
    }

    /// <summary>
    /// Opens the item list for the pet; the checks run in order so the first applicable message is
    /// the one shown.
    /// </summary>
    void OnPetTool()
    {
        if (Global.GetInstance.Fairyland.CurMapId == 254 && Global.GetInstance.Fairyland.FubenId == 6)
        {
            GameBase.Msg("此副本内战斗无法使用道具", "Items cannot be used in battles with this instance.", true);
            return;
        }
        // usePropTimes counts the item uses left in this battle; at 0 the list is not opened.
        if (usePropTimes == 0)
        {
            GameBase.Msg("本场战斗使用道具次数已达上限", "The number of times items have been used in this battle has reached the maximum limit.", true);
            return;
        }
        if (toolList.Count == 0)
        {
            GameBase.Msg("你没有可使用道具", "You do not have any available items to use.", true);
            return;
        }

        // Marks that the item list was opened from the pet's menu rather than the role's.
        isPetUseTool = true;

        toolListWarpContent.ClearAll();

        toolListWarpContent.Init(toolList.Count, 0);

        toolListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);

        transform.Find("ToolList").gameObject.SetActive(true);

        JumpToLayer(toolListMenuId);

        petCmd = (int)PetAction.tool;
    }

    /// <summary>
    /// Pets reuse the RoleAction defence code, which is the code SendCmd and SendTeamSpeak compare
    /// petCmd against.
    /// </summary>
    void OnPetDefence()
    {
        petCmd = (int)RoleAction.defence;
        OnPetCmdEnd();
    }

    /// <summary>
    /// Same flow as OnProtect, but for the pet. With isPet true the excluded slot is myPos - 6, the
    /// pet's own slot, so the pet can protect the player's role but not itself.
    /// </summary>
    void OnPetProtect()
    {
        petCmd = (int)RoleAction.protect;
        transform.Find("PetHandle").gameObject.SetActive(false);
        cancelBtn.gameObject.SetActive(true);
        SetTargetShow(true, false, true, true, false);
        cancelBtn.onClick.RemoveAllListeners();
        cancelBtn.onClick.AddListener(() =>
        {
            SetTargetShow(false, false, true, false, false);
            cancelBtn.gameObject.SetActive(false);
            transform.Find("PetHandle").gameObject.SetActive(true);
            JumpToLayer(petHandleMenuId);
        });

    }

    /// <summary>
    /// Toggles auto mode, using unAutoBtn's visibility as the current state (visible means auto is
    /// on).
    /// </summary>
    void OnAuto()
    {
        if (unAutoBtn.gameObject.activeInHierarchy)
        {
            Global.GetInstance.Fairyland.AutoSkill = false;

            PlatformAdaptManage.GetInstance.PlayTextSound("手动模式", "Manual mode");

            unAutoBtn.gameObject.SetActive(false);
            autoBtn.gameObject.SetActive(true);
        }
        else
        {
            // Turning auto on first closes every open selection list so no half-made choice stays
            // on screen.
            Global.GetInstance.Fairyland.AutoSkill = true;

            PlatformAdaptManage.GetInstance.PlayTextSound("自动模式", "Automatic mode");

            unAutoBtn.gameObject.SetActive(true);
            autoBtn.gameObject.SetActive(false);
            transform.Find("SkillList").gameObject.SetActive(false);
            transform.Find("EquipSkillList").gameObject.SetActive(false);
            transform.Find("ToolList").gameObject.SetActive(false);
            transform.Find("PetList").gameObject.SetActive(false);
            transform.Find("PetSkillList").gameObject.SetActive(false);


            // A visible cancel button means a target pick is in progress. The highlights on the
            // side recorded in isShowEnemy are cleared, with the camera sent back when enemies
            // were shown, and the turn is handed to OnDoAuto.
            if (cancelBtn.gameObject.activeInHierarchy)
            {
                if (isShowEnemy)
                {
                    for (ushort i = 12; i < 24; i++)
                    {
                        if (roles[i] != null)
                        {
                            GameObject.FindWithTag("3DRootBattle").transform.Find("MainCamera").GetComponent<Animator>().Play("Back");
                            roles[i].SetTargetShow(false);
                        }
                    }
                }
                else
                {
                    for (ushort i = 0; i < 12; i++)
                    {
                        if (roles[i] != null)
                        {
                            roles[i].SetTargetShow(false);
                        }
                    }
                }

                cancelBtn.gameObject.SetActive(false);
                OnDoAuto();
            }

            GameObject role = transform.Find("Handle").gameObject;
            GameObject pet = transform.Find("PetHandle").gameObject;

            // If a role or pet command menu is still open, it is closed and the turn is handed to
            // OnDoAuto as well.
            if (role.activeInHierarchy || pet.activeInHierarchy)
            {
                role.SetActive(false);
                pet.SetActive(false);
                OnDoAuto();
            }

        }
    }


    /// <summary>
    /// Caches its answer in isInTeam: 0 means not yet checked, 1 means in a team and 2 means not.
    /// After the first scan, later calls return the cached answer without looking at roles again.
    /// </summary>
    bool IsInTeam()
    {
        if (isInTeam > 0)
        {
            return isInTeam == 1;
        }

        isInTeam = 2;
        // The answer is 1 if any non-null fighter in slots 0-11 has Type 0.
        foreach (FightRole role in roles)
        {
            if (role != null && role.posId < 12 && role.Type == 0)
            {
                isInTeam = 1;
                break;
            }
        }

        return isInTeam == 1;
    }


    /// <summary>
    /// Posts the chosen role or pet command to team chat, only when GamePrefs.IsAutoSpeak is set
    /// and IsInTeam() is true.
    /// </summary>
    void SendTeamSpeak(bool isPet)
    {
        if (GamePrefs.IsAutoSpeak && IsInTeam())
        {
            string str = null;
            // Reads petCmd or cmd depending on isPet, so one method can announce either command.
            byte cmd_ = isPet ? petCmd : cmd;
            switch (cmd_)
            {
                case (int)RoleAction.skill:
                // Code 2 shares the skill text, but its parameter is first turned into a skill id
                // through HomeItemData.GetInstance.GetSkillId. cmdParam is a string, so the role
                // path parses it with int.Parse.
                case 2:
                    int skillId;
                    if (isPet)
                    {
                        skillId = cmd_ == (int)RoleAction.skill ? petCmdParam : HomeItemData.GetInstance.GetSkillId(petCmdParam);
                    }
                    else
                    {
                        skillId = cmd_ == (int)RoleAction.skill ? int.Parse(cmdParam) : HomeItemData.GetInstance.GetSkillId(int.Parse(cmdParam));
                    }
                    if (UseEnglish)
                    {
                        str = "Use " + SkillData.GetInstance.GetName(skillId);
                        // The target's position and name are added only when the skill's target
                        // type is not 0. For example, a role skill aimed at slot 14 reads "I Use
                        // <skill> to Enemy 3 <name>".
                        if (SkillData.GetInstance.GetTargetType(skillId) != 0)
                        {
                            str += $" to {GetTtsPos(isPet ? petCmdDest : cmdDest)} {roles[isPet ? petCmdDest : cmdDest].Name}";
                        }
                    }
                    else
                    {
                        if (SkillData.GetInstance.GetTargetType(skillId) == 0)
                        {
                            str = "使用";
                        }
                        else
                        {
                            str = $"对{GetTtsPos(isPet ? petCmdDest : cmdDest)}{roles[isPet ? petCmdDest : cmdDest].Name}使用";
                        }
                        str += SkillData.GetInstance.GetName(skillId);
                    }
                    break;
                case (int)RoleAction.defence:
                    str = UseEnglish ? "Defense" : "防御";
                    break;
                case (int)RoleAction.call:
                    str = UseEnglish ? "Summon pet" : "召唤宠物";
                    break;
                case (int)RoleAction.quit:
                    str = UseEnglish ? "Retreat" : "撤退";
                    break;
                case (int)RoleAction.protect:
                    // str is still null here, and string concatenation treats null as empty, so
                    // the text starts with "Protect" or 保护.
                    if (UseEnglish)
                    {
                        str += $"Protect {GetTtsPos(isPet ? petCmdDest : cmdDest)} {roles[isPet ? petCmdDest : cmdDest].Name}";
                    }
                    else
                    {
                        str += $"保护{GetTtsPos(isPet ? petCmdDest : cmdDest)} {roles[isPet ? petCmdDest : cmdDest].Name}";
                    }
                    break;
            }

            // Command codes not handled by the switch leave str null, so nothing is sent.
            if (str != null)
            {
                // The prefix names the actor: "I " or "My pet " in English, 我 or 我的宠物 in Chinese.
                ChatEnc.SendTeamMessage((UseEnglish ? (isPet ? "My pet " : "I ") : (isPet ? "我的宠物" : "我")) + str, 0);
            }
        }
    }

    /// <summary>
    /// Ends the role's part of the turn. The pet menu comes next only while curPetHp is above 0;
    /// otherwise the round is sent at once. The chat announcement runs after either path.
    /// </summary>
    void OnRoleCmdEnd()
    {
        transform.Find("Handle").gameObject.SetActive(false);

        if (curPetHp > 0)
        {
            transform.Find("PetHandle").gameObject.SetActive(true);
            JumpToLayer(petHandleMenuId);
        }
        else
        {
            SendCmd();
        }

        SendTeamSpeak(false);
    }

    /// <summary>
    /// Returns from the pet menu to the role menu. The role's recorded cmd fields stay as they are
    /// until a new choice overwrites them.
    /// </summary>
    void OnBackToRoleCmd()
    {
        transform.Find("PetHandle").gameObject.SetActive(false);
        transform.Find("Handle").gameObject.SetActive(true);
        JumpToLayer(roleHandleMenuId);
    }

    /// <summary>
    /// The pet's choice is the last step of a turn, so this always sends the round.
    /// </summary>
    void OnPetCmdEnd()
    {
        transform.Find("PetHandle").gameObject.SetActive(false);

        SendCmd();

        SendTeamSpeak(true);
    }

    /// <summary>
    /// Moves to the waiting layer and stops the turn timer before sending, so the player can't
    /// choose again during the send.
    /// </summary>
    void SendCmd()
    {
        JumpToLayer(waitMenuId);
        StopTimeCalc();
        var hd = Global.GetInstance.Fairyland;
        // The last chosen skill becomes the auto skill: a skill stores its id, defence stores -1,
        // and any other command leaves the previous value. The role's choice goes to
        // RoleAutoSkillId and the pet's to PetAutoSkillId.
        if (cmd == (int)RoleAction.skill)
        {
            hd.RoleAutoSkillId = int.Parse(cmdParam);
        }
        else if (cmd == (int)RoleAction.defence)
        {
            hd.RoleAutoSkillId = -1;
        }

        if (petCmd == (int)RoleAction.skill)
        {
            hd.PetAutoSkillId = petCmdParam;
        }
        else if (petCmd == (int)RoleAction.defence)
        {
            hd.PetAutoSkillId = -1;
        }


        // Role and pet commands travel together in one call; the heartbeat coroutine is stopped
        // right after.
        BattleEnc.BattleRound(uuid, cmd, cmdParam, cmdDest, petCmd, petCmdParam, petCmdDest);
        StopHeartBeatCoroutine();
        Debug.Log($"发送战斗指令：{cmd}，{cmdParam}，{cmdDest}，{petCmd}，{petCmdParam},{petCmdDest}");
    }

    /// <summary>
    /// With a second environment active, the text joins both names and the name of their combined
    /// id, which is env1 + env2 (3 and 5 look up id 8).
    /// </summary>
    string GetEnvironmentName()
    {
        if (env2 == 0)
        {
            return EnvironmentData.GetInstance.GetName(env1);
        }
        else
        {
            return $"{EnvironmentData.GetInstance.GetName(env1)} + {EnvironmentData.GetInstance.GetName(env2)}: {EnvironmentData.GetInstance.GetName(env1 + env2)}";
        }
    }

    /// <summary>
    /// Decodes a packed int by byte: bits 24-31 are env2, 16-23 env2's end round, 8-15 env1 and 0-7
    /// env1's end round. For example 0x05090307 gives env2 5, env2 end round 9, env1 3 and env1 end
    /// round 7.
    /// </summary>
    void SetEnviroment(int environment)
    {
        env1 = (byte)((environment >> 8) & 0x000000ff);
        env1EndRound = (byte)(environment & 0x000000ff);
        env2 = (byte)((environment >> 24) & 0x000000ff);
        env2EndRound = (byte)((environment >> 16) & 0x000000ff);

        transform.Find("EnvBg/Env1").GetComponent<Text>().text = EnvironmentData.GetInstance.GetName(env1);
        if (env2 != 0)
        {
            transform.Find("EnvBg/Env2").GetComponent<Text>().text = EnvironmentData.GetInstance.GetName(env2);
            transform.Find("EnvBg/Env3").GetComponent<Text>().text = EnvironmentData.GetInstance.GetName(env1 + env2);
        }
        else
        {
            // With no second environment, the second and combined labels are blanked.
            transform.Find("EnvBg/Env2").GetComponent<Text>().text = "";
            transform.Find("EnvBg/Env3").GetComponent<Text>().text = "";
        }

        // Two AudioSources play ambient loops. Each loaded clip is renamed to its environment id,
        // and that name is how later calls tell which environment a source already plays. With
        // env1 at 0 both sources are silenced, whatever env2 holds.
        if (env1 == 0)
        {
            env1Audio.Stop();
            env1Audio.clip = null;
            env2Audio.Stop();
            env2Audio.clip = null;
        }
        else if (env2 == 0)
        {
            // With a single environment, whichever source already plays env1 keeps playing and the
            // other is cleared. If neither does, both are cleared and env1's clip is loaded into
            // env1Audio.
            if (env1Audio.clip != null && env1Audio.clip.name == env1.ToString())
            {
                env2Audio.Stop();
                env2Audio.clip = null;
            }
            else if (env2Audio.clip != null && env2Audio.clip.name == env1.ToString())
            {
                env1Audio.Stop();
                env1Audio.clip = null;
            }
            else
            {
                env1Audio.Stop();
                env1Audio.clip = null;
                env2Audio.Stop();
                env2Audio.clip = null;

                // The load finishes in a callback; a null clip leaves the source silent, and the
                // name set here lets the next call recognise it.
                GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Sound/Environment", env1.ToString(), (o) =>
                {
                    AudioClip clip = o as AudioClip;

                    if (clip == null)
                    {
                        return;
                    }

                    clip.name = env1.ToString();
                    env1Audio.clip = clip;
                    env1Audio.Play();
                });
            }
        }
        else
        {
            // With two environments, the flags record which sources already hold a wanted clip and
            // which environments are already covered. A source without one is reused for the first
            // uncovered environment, env1 before env2. For example, if env1Audio plays env2 and
            // env2Audio is empty, env2Audio loads env1.
            bool sourceHadPlaying1 = false;
            bool sourceHadPlaying2 = false;
            bool sourceHadPlayingEnv1 = false;
            bool sourceHadPlayingEnv2 = false;
            if (env1Audio.clip != null)
            {
                if (env1Audio.clip.name == env1.ToString())
                {
                    sourceHadPlaying1 = true;
                    sourceHadPlayingEnv1 = true;
                }
                else if (env1Audio.clip.name == env2.ToString())
                {
                    sourceHadPlaying1 = true;
                    sourceHadPlayingEnv2 = true;
                }
            }

            if (env2Audio.clip != null)
            {
                if (env2Audio.clip.name == env1.ToString())
                {
                    sourceHadPlaying2 = true;
                    sourceHadPlayingEnv1 = true;
                }
                else if (env2Audio.clip.name == env2.ToString())
                {
                    sourceHadPlaying2 = true;
                    sourceHadPlayingEnv2 = true;
                }
            }

            if (!sourceHadPlaying1)
            {
                if (!sourceHadPlayingEnv1)
                {
                    env1Audio.Stop();
                    env1Audio.clip = null;
                    GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Sound/Environment", env1.ToString(), (o) =>
                    {
                        AudioClip clip = o as AudioClip;

                        if (clip == null)
                        {
                            return;
                        }

                        clip.name = env1.ToString();
                        env1Audio.clip = clip;
                        env1Audio.Play();
                    });


                    // The flag is set as soon as the load starts, not when it finishes, so the
                    // second source doesn't load the same environment.
                    sourceHadPlayingEnv1 = true;
                }
                else if (!sourceHadPlayingEnv2)
                {
                    env1Audio.Stop();
                    env1Audio.clip = null;
                    GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Sound/Environment", env2.ToString(), (o) =>
                    {
                        AudioClip clip = o as AudioClip;

                        if (clip == null)
                        {
                            return;
                        }

                        clip.name = env2.ToString();
                        env1Audio.clip = clip;
                        env1Audio.Play();
                    });


                    sourceHadPlayingEnv2 = true;
                }
            }


            // Same choice for the second source. A clip that matches neither environment counts as
            // free, so it is stopped and replaced.
            if (!sourceHadPlaying2)
            {
                if (!sourceHadPlayingEnv1)
                {
                    env2Audio.Stop();
                    env2Audio.clip = null;

                    GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Sound/Environment", env1.ToString(), (o) =>
                    {
                        AudioClip clip = o as AudioClip;

                        if (clip == null)
                        {
                            return;
                        }

                        clip.name = env1.ToString();
                        env2Audio.clip = clip;
                        env2Audio.Play();
                    });


                    sourceHadPlayingEnv1 = true;
                }
                else if (!sourceHadPlayingEnv2)
                {
                    env2Audio.Stop();
                    env2Audio.clip = null;
                    GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Sound/Environment", env2.ToString(), (o) =>
                    {
                        AudioClip clip = o as AudioClip;

                        if (clip == null)
                        {
                            return;
                        }

                        clip.name = env2.ToString();
                        env2Audio.clip = clip;
                        env2Audio.Play();
                    });


                    sourceHadPlayingEnv2 = true;
                }

            }
        }
    }

    /// <summary>
    /// Shows a detail popup for environment label idx: 1 is env1, 2 is env2, and any other value is
    /// the combined effect. Every idx except 1 returns without a popup when no second environment
    /// exists.
    /// </summary>
    void ShowEnviromentDetail(byte idx)
    {
        if (idx != 1 && env2 == 0)
        {
            return;
        }

        string des;
        if (idx == 1)
        {
            // Rounds left are endRound - CurRound + 1, so end round 7 in round 5 shows 3. The
            // rounds line is left out when env1 is 0.
            des = (env1 == 0 ? null : (UseEnglish ? "Remaining round: " + (env1EndRound - CurRound + 1) + "\n" : "剩余回合：" + (env1EndRound - CurRound + 1) + "\n")) + EnvironmentData.GetInstance.GetDes(env1);
        }
        else if (idx == 2)
        {
            des = (UseEnglish ? "Remaining round: " + (env2EndRound - CurRound + 1) + "\n" : "剩余回合：" + (env2EndRound - CurRound + 1) + "\n") + EnvironmentData.GetInstance.GetDes(env2);
        }
        else
        {
            // The combined description is looked up by the sum id env1 + env2, as in
            // GetEnvironmentName.
            des = EnvironmentData.GetInstance.GetDes(env1 + env2);
        }

        GameBase.Detail(transform.Find("EnvBg/Env" + idx).GetComponent<EXUI>(), des, "none");
    }

    /// <summary>
    /// 敌1 我1
    /// </summary>
    public string GetTtsPos(ushort posId)
    {
        // Turns a slot into a spoken position, counting from 1 on each side: slot 0 is "Our 1" or
        // 我1, slot 12 is "Enemy 1" or 敌1, and slot 23 is "Enemy 12".
        if (UseEnglish)
        {
            if (posId < 12)
            {
                return $"Our {posId + 1}";
            }
            return $"Enemy {posId - 11}";
        }

        if (posId < 12)
        {
            return $"我{posId + 1}";
        }
        else
        {
            return $"敌{posId - 11}";
        }
    }


    /// <summary>
    /// Shows or hides target highlights on one side and wires each fighter's click. isShowEnemy
    /// keeps the side for OnAuto's cleanup, and isPet decides whether a click fills petCmdDest or
    /// cmdDest.
    /// </summary>
    void SetTargetShow(bool isShow, bool isEnemy, bool isPet = false, bool isExcludeMe = false, bool isCouple = false)
    {
        isShowEnemy = isEnemy;

        if (isEnemy)
        {
            for (ushort i = 12; i < 24; i++)
            {
                if (roles[i] != null)
                {
                    // The loop index is copied because C# for-loop closures share one variable;
                    // without the copy every handler would see the final value of i.
                    var index = i;
                    // The lambda returns false while the fighter's TargetSelect is still null and
                    // true once it has wired the button. That result is what it reports to
                    // AddFuncLoop.
                    GameEnvironment.GetInstance.AddFuncLoop(() =>
                    {
                        if (roles[index].TargetSelect != null)
                        {
                            roles[index].SetTargetShow(isShow);
                            roles[index].TargetSelect.onClick.RemoveAllListeners();
                            roles[index].TargetSelect.onClick.AddListener(() =>
                            {
                                // A click calls SetTargetShow again with the opposite show flag,
                                // clearing the highlights and rewiring, and then records the
                                // target and ends the matching turn.
                                SetTargetShow(!isShow, true, isPet, false, false);
                                if (isPet)
                                {
                                    petCmdDest = index;
                                    OnPetCmdEnd();
                                }
                                else
                                {
                                    cmdDest = index;
                                    OnRoleCmdEnd();
                                }
                            });
                            return true;
                        }
                        return false;
                    }, 10);
                }
            }



            if (isShow)
            {
                // Showing enemies turns the main camera toward them and jumps to the enemy target
                // layer; hiding plays Back.
                GameObject.FindWithTag("3DRootBattle").transform.Find("MainCamera").GetComponent<Animator>().Play("LookEnemy");
                JumpToLayer(enemyTargetListMenuId, 0);
            }
            else
            {
                GameObject.FindWithTag("3DRootBattle").transform.Find("MainCamera").GetComponent<Animator>().Play("Back");
            }

            // The command menu of whoever is choosing is hidden while targets show and comes back
            // when they are hidden.
            if (isPet)
            {
                transform.Find("PetHandle").gameObject.SetActive(!isShow);
            }
            else
            {
                transform.Find("Handle").gameObject.SetActive(!isShow);
            }
            cancelBtn.gameObject.SetActive(isShow);
        }
        else//角色自己
        {
            for (ushort i = 0; i < 12; i++)
            {
                if (roles[i] != null)
                {
                    var index = i;
                    GameEnvironment.GetInstance.AddFuncLoop(() =>
                    {
                        if (roles[index].TargetSelect != null)
                        {
                            roles[index].TargetSelect.onClick.RemoveAllListeners();
                            // With isCouple set, only a fighter of Type 0 whose name equals the
                            // spouse name is highlighted. Others get a click that only shows a
                            // message.
                            if (isCouple && (roles[index].Type != 0 || roles[index].Name != Global.GetInstance.Fairyland._strSpouseName))
                            {
                                roles[index].TargetSelect.onClick.AddListener(() =>
                                {
                                    GameBase.Msg("只能选择配偶作为目标", "Only spouse can be selected as a target", true);
                                });
                            }
                            else if (isExcludeMe && (isPet ? myPos - 6 == index : myPos == index))
                            {
                                roles[index].TargetSelect.onClick.AddListener(() =>
                                {
                                    GameBase.Msg("不能选择自己作为目标", "It is not possible to select oneself as the target", true);
                                });
                            }
                            else
                            {
                                roles[index].SetTargetShow(isShow);
                                roles[index].TargetSelect.onClick.AddListener(() =>
                                            {
                                                // The follow-up call passes no exclusions, so hiding
                                                // reaches every fighter on the side, including ones
                                                // skipped while showing.
                                                SetTargetShow(!isShow, false, isPet, false, false);
                                                if (isPet)
                                                {
                                                    petCmdDest = index;
                                                    OnPetCmdEnd();
                                                }
                                                else
                                                {
                                                    cmdDest = index;
                                                    OnRoleCmdEnd();
                                                }
                                            });
                            }
                            return true;
                        }
                        return false;
                    }, 10);
                }
            }



            if (isShow)
            {
                JumpToLayer(selfTargetListMenuId, 0);
            }

            if (isPet)
            {
                transform.Find("PetHandle").gameObject.SetActive(!isShow);
            }
            else
            {
                transform.Find("Handle").gameObject.SetActive(!isShow);
            }

            cancelBtn.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 角色创建
    /// </summary>
    public void CreateRole(ushort posId, string name, string modelId, ushort type, int maxHp, int maxMp, int curHp, int curMp, int curEp, Transform rolepos)
    {
        // Any fighter already in the slot is removed first, so a slot never holds two entries in
        // the target lists.
        DelRole(posId);
        roles[posId] = new FightRole(posId, name, modelId, type, maxHp, maxMp, curHp, curMp, curEp, rolePos);
        Log = UseEnglish
            ? $"{GetTtsPos(posId)} {GetRoleNameColor(posId)}{roles[posId].Name}</color> has appeared"
            : $"{GetTtsPos(posId)}{GetRoleNameColor(posId)}{roles[posId].Name}</color>出场了";

        // Slots 12 and up go into the enemy target list and slots 0-11 into the player's side
        // list.
        if (posId > 11)
        {
            enemyTargetList.Add(roles[posId]);
        }
        else
        {
            selfTargetList.Add(roles[posId]);
        }
    }

    /// <summary>
    /// 角色删除
    /// </summary>
    public void DelRole(ushort posId)
    {
        // An empty slot is a no-op, so calling this before CreateRole is harmless.
        if (roles[posId] == null)
        {
            return;
        }

        // Writes the leave line to the battle log, wrapping the name in GetRoleNameColor's markup
        // and closing it with </color>.
        Log = UseEnglish
            ? $"{GetTtsPos(posId)} {GetRoleNameColor(posId)}{roles[posId].Name}</color> has left"
            : $"{GetTtsPos(posId)}{GetRoleNameColor(posId)}{roles[posId].Name}</color>离开了";

        if (posId > 11)
        {
            enemyTargetList.Remove(roles[posId]);
        }
        else
        {
            selfTargetList.Remove(roles[posId]);
        }

        // The fighter's own DelRole cleanup runs before the slot is cleared.
        roles[posId].DelRole();
        roles[posId] = null;

        // When the removed slot is the pet's (myPos - 6), CurPetHp and CurPetMp are set to 0.
        if (posId == myPos - 6)
        {
            CurPetHp = 0;
            CurPetMp = 0;
        }

        GC.Collect();
    }

    /// <summary>
    /// 技能添加
    /// </summary>
    public void AddSkill(int skillId)
    {
        // Builds the skill at the current RoleLv.
        myRoleSkillList.Add(new Skill(skillId, Global.GetInstance.Fairyland.RoleLv));
    }

    /// <summary>
    /// 技能添加
    /// </summary>
    public void AddSkill(Skill skill)
    {
        // Appends as given; duplicates are not checked.
        myRoleSkillList.Add(skill);
    }


    /// <summary>
    /// 技能删除
    /// </summary>
    public void DelSkill(int skillId)
    {
        // Removes only the first entry with a matching id; a null list or no match leaves it
        // unchanged.
        if (myRoleSkillList == null)
        {
            return;
        }

        for (ushort i = 0; i < myRoleSkillList.Count; i++)
        {
            if (myRoleSkillList[i].id == skillId)
            {
                myRoleSkillList.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Applies an HP change to a fighter, with effectType choosing the presentation: 255 and 254
    /// play a death, 50 plays a revival, and anything else only sets CurHp. The callback runs at
    /// the end only if the slot is occupied; an empty slot does nothing and skips it.
    /// </summary>
    IEnumerator UpdateHp(ushort posId, int hp, UnityEngine.Events.UnityAction callback = null, byte effectType = 0)
    {
        if (roles[posId] != null)
        {
            if (effectType == 255 || effectType == 254)//死亡
            {
                // The int overload of Random.Range excludes its upper bound, so this picks voice 1
                // or 2.
                int soundType = UnityEngine.Random.Range(1, 3);
                // ModelId is parsed as an integer. Models below 11 use a sex-based voice (Sex 0
                // takes the G set, any other value the B set); other models use their own death
                // sound, skipped when it is "0".
                if (int.Parse(roles[posId].ModelId) < 11)
                {
                    if (roles[posId].Sex == 0)
                    {
                        AudioManager.PlayAudio(string.Format("Voice/Dead/Gdead{0}", soundType), true, roles[posId].Role3D.position, 0);
                    }
                    else
                    {
                        AudioManager.PlayAudio(string.Format("Voice/Dead/Bdead{0}", soundType), true, roles[posId].Role3D.position, 0);
                    }

                }
                else
                {
                    string sound = ModelData.GetInstance.GetDeadSound(roles[posId].ModelId);
                    if (!string.Equals(sound, "0"))
                    {
                        AudioManager.PlayAudio(string.Format("Voice/Dead/{0}", sound), true, roles[posId].Role3D.position, 0);
                    }
                }

                roles[posId].Role3D.GetComponent<Animator>().Play("dead");
                Log = UseEnglish
                    ? $"{GetTtsPos(posId)} {GetRoleNameColor(posId)}{roles[posId].Name}</color> was killed"
                    : $"{GetTtsPos(posId)}{GetRoleNameColor(posId)}{roles[posId].Name}</color>阵亡了";
                // The hp argument is ignored for a death: CurHp becomes 0 and the coroutine waits
                // one second for the animation.
                roles[posId].CurHp = 0;
                yield return new WaitForSeconds(1);
            }
            else if (effectType == 50)//复活
            {
                // A revive on a fighter still above 0 HP first runs the full death sequence and
                // waits for it, so the fighter is always shown dying before rising.
                if (roles[posId].CurHp > 0)
                {
                    yield return StartCoroutine(UpdateHp(posId, 0, null, 255));//先死亡再复活
                }
                roles[posId].Role3D.GetComponent<Animator>().Play("atkidle");
                // The restored amount shows as a number, and CurHp is set to hp only after the log
                // line.
                roles[posId].ShowDamage(hp, false);
                Log = UseEnglish
                    ? $"{GetTtsPos(posId)} {GetRoleNameColor(posId)}{roles[posId].Name}</color> has been revived, with <color=#00ff00>{hp}</color> HP restored"
                    : $"{GetTtsPos(posId)}{GetRoleNameColor(posId)}{roles[posId].Name}</color>复活了，恢复<color=#00ff00>{hp}</color>血气";
                roles[posId].CurHp = hp;
            }
            else
            {
                roles[posId].CurHp = hp;
            }

            if (callback != null)
            {
                callback();
            }
        }
    }
}
