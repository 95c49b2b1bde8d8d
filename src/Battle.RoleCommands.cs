/*
 * Builds the player's battle command UI for the role and its pet: list binders for special skills,
 * items, pets and pet skills, the 30-second turn countdown, the auto-play fallback, and the
 * top-level action buttons. The skill, special-skill and item buttons all follow the same steps.
 * Each checks the role slot, the map and the resting buff, turns auto mode off if it is on, fills
 * a scrolling list, shows it and sets cmd. Clicking a list entry then writes cmdParam/cmdDest (or
 * the pet fields). Self-targeted actions finish at once through OnRoleCmdEnd/OnPetCmdEnd; other
 * actions open target selection, with a cancel button that reopens the same list. TimeCalc and
 * UpdateStopTime share time and waitTime to handle an expired turn or an unresolved round.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections;
using System.Collections.Generic;


// 战斗：这个类主要针对战斗过程的流程控制，只是实现了最简单的战斗流程
public partial class Battle : GameBase
{
    // 天赋技能列表更新【连招】
    private void OnInitEquipSkillListItem(GameObject go, int dataIndex)
    {
        // Reset to interactable first, because the cooldown branch below is the only place that
        // disables the button, and a GameObject bound again for another skill would otherwise stay
        // disabled.
        go.GetComponent<Button>().interactable = true;

        Skill skill = myRoleEquipSkillList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = skill.name;
        go.transform.Find("Des").GetComponent<Text>().text = skill.des;
        // An icon id of 0 skips loading, so the Icon image keeps whatever sprite it already had.
        if (skill.icon != 0)
        {
            // The sprite arrives through a callback, so it can be assigned after the text fields
            // below are already filled.
            GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", skill.icon.ToString(), (obj) =>
            {
                go.transform.Find("Icon").GetComponent<Image>().sprite = (Sprite)obj;
            });
        }
        go.transform.Find("CostMp").GetComponent<Text>().text = (UseEnglish ? "MP: " : "真气：") + skill.costMp.ToString();
        // The red colour only flags that the cost exceeds current MP; it does not disable the
        // button.
        if (skill.costMp > curRoleMp)
        {
            go.transform.Find("CostMp").GetComponent<Text>().color = Color.red;
        }
        else
        {
            go.transform.Find("CostMp").GetComponent<Text>().color = new Color(0.35f, 0.35f, 0.74f);
        }
        go.transform.Find("CostEp").GetComponent<Text>().text = (UseEnglish ? "EP: " : "斗气：") + skill.costEp.ToString();
        if (skill.costEp > curRoleEp)
        {
            go.transform.Find("CostEp").GetComponent<Text>().color = Color.red;
        }
        else
        {
            go.transform.Find("CostEp").GetComponent<Text>().color = new Color(1f, 0.5f, 0);
        }
        go.transform.Find("Cool").GetComponent<Text>().text = (UseEnglish ? "Interval of use: " : "使用间隔：") + skill.cool.ToString();
        // Ready when lastUseRound + cool < curRound. Example: lastUseRound 3 and cool 2 make the
        // skill ready at round 6; at round 5 it is not ready and shows 3 + 2 - 5 + 1 = 1 remaining
        // round.
        if (skill.lastUseRound + skill.cool < this.curRound)
        {
            go.transform.Find("CoolTips").GetComponent<Text>().text = (UseEnglish ? "Ready" : "已就绪");
            go.transform.Find("CoolTips").GetComponent<Text>().color = new Color(0, 0.5f, 0);
        }
        else
        {
            short t = (short)(skill.lastUseRound + skill.cool - curRound + 1);
            go.transform.Find("CoolTips").GetComponent<Text>().text = (UseEnglish ? "Remaining rounds: " : "剩余回合：") + t.ToString();
            go.transform.Find("CoolTips").GetComponent<Text>().color = Color.red;
            // A skill still cooling down cannot be chosen; this is the only place that disables
            // the button.
            go.GetComponent<Button>().interactable = false;
        }
        
        
        go.transform.Find("TypeBg/Type").GetComponent<Text>().text = SkillData.GetInstance.GetTypeName(skill.type);
        go.transform.Find("TypeBg/Type").GetComponent<Text>().color = SkillData.GetInstance.GetTypeColor(skill.type);
                
        // Clearing listeners before adding one keeps a rebound item from firing several handlers
        // per click.
        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            transform.Find("EquipSkillList").gameObject.SetActive(false);

            // The skill id goes into cmdParam as a string; cmd was already set to 1 when
            // OnEquipSkill opened this list.
            cmdParam = skill.id.ToString();

            // Self-targeted skills use the role's own position and finish at once. Own-side and
            // enemy skills open target selection, passing false or true as the second argument.
            // Any other target value hides the list and sets cmdParam, but it neither finishes the
            // command nor shows targets.
            if (skill.target == (byte)SkillData.SkillTarget.STSelf)
            {
                cmdDest = this.myPos;
                this.OnRoleCmdEnd();
            }
            else if (skill.target == (byte)SkillData.SkillTarget.STOwn)
            {
                this.SetTargetShow(true, false);

                // The cancel button is shared, so it is rewired here to hide the targets and
                // reopen this list rather than whichever list set it last.
                this.cancelBtn.onClick.RemoveAllListeners();
                this.cancelBtn.onClick.AddListener(delegate ()
                {
                    this.SetTargetShow(false, false);

                    this.transform.Find("EquipSkillList").gameObject.SetActive(true);
                    this.JumpToLayer(equipSkillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
            else if (skill.target == (byte)SkillData.SkillTarget.STEnemy)
            {
                this.SetTargetShow(true, true);

                this.cancelBtn.onClick.RemoveAllListeners();
                this.cancelBtn.onClick.AddListener(delegate ()
                {
                    this.SetTargetShow(false, true);

                    this.transform.Find("EquipSkillList").gameObject.SetActive(true);
                    this.JumpToLayer(equipSkillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
        });
    }

    //道具
    private void OnInitToolListItem(GameObject go, int dataIndex)
    {
        // The entry is captured by the click and hover closures below, which run long after this
        // binding call.
        HomeBagInfoItem item = toolList[dataIndex];

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyItem", HomeItemData.GetInstance.GetItemIcon(toolList[dataIndex].ItemID).ToString(), (obj) =>
        {
            go.transform.Find("Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });

        go.transform.Find("Name").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemName(item.ItemID);
        // The shown count is the sum of ItemNum and ItemLimitNum.
        int n = item.ItemNum + item.ItemLimitNum;
        go.transform.Find("Num").GetComponent<Text>().text = n.ToString();

        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            int toolSkillID = HomeItemData.GetInstance.GetSkillId(item.ItemID);

            int skillID = toolSkillID;
            // Skill ids 110362 through 110371 are folded into 110361, so they share one cooldown
            // entry; for example, 110365 is looked up as 110361. Target type below still uses the
            // unfolded toolSkillID.
            if (skillID > 110361 && skillID <= 110371)
            {
                skillID = 110361;
            }
            int coolNum = SkillData.GetInstance.GetCoolNum(skillID);
            // The default of -100 puts any item never used in this battle far past its cooldown,
            // since -100 + cool + 1 is below any current round.
            int lastUseRound = -100;
            // The role and the pet keep separate last-use records, and isPetUseTool picks which
            // one applies.
            Dictionary<int, short> curUseDict = this.myRoleToolSkillUseDict;
            if (this.isPetUseTool)
            {
                curUseDict = this.petToolSkillUseDict;
            }
            if (curUseDict.ContainsKey(skillID))
            {
                lastUseRound = curUseDict[skillID];
            }
            // Usable once curRound >= lastUseRound + cool + 1. Example: last use in round 4 with
            // cool 2 gives useRound 7, so in round 5 the message reads 2 rounds.
            int useRound = lastUseRound + coolNum + 1;
            if (curRound < useRound)
            {
                // Returning here leaves the list open and changes no command field.
                GameBase.Msg(string.Concat(useRound - curRound, "回合后才能使用此道具"), string.Concat("This item can only be used after ", useRound - curRound, " rounds have passed."), true);
                return;
            }

            // The command-filling work is wrapped in a delegate so the confirmation dialogs below
            // can run it only after the player agrees.
            Action callback = delegate ()
            {
                this.transform.Find("ToolList").gameObject.SetActive(false);

                if (this.isPetUseTool)
                {
                    // The pet parameter is an int item id, while the role's cmdParam is the same
                    // id as a string.
                    this.petCmdParam = item.ItemID;
                }
                else
                {
                    this.cmdParam = item.ItemID.ToString();
                }

                ushort target = SkillData.GetInstance.GetTargetType(toolSkillID);
                if (target == (byte)SkillData.SkillTarget.STSelf)
                {
                    if (this.isPetUseTool)
                    {
                        // The pet occupies the slot 6 below the role's position, the same offset
                        // used in OnDoAuto and OnInitPetSkillListItem.
                        this.petCmdDest = (ushort)(this.myPos - 6);
                        this.OnPetCmdEnd();
                    }
                    else
                    {
                        cmdDest = this.myPos;
                        this.OnRoleCmdEnd();
                    }
                }
                else if (target == (byte)SkillData.SkillTarget.STOwn)
                {
                    // The third argument tells target selection whether the pet or the role is
                    // acting.
                    this.SetTargetShow(true, false, this.isPetUseTool);

                    this.cancelBtn.onClick.RemoveAllListeners();
                    this.cancelBtn.onClick.AddListener(delegate ()
                    {
                        this.SetTargetShow(false, false);

                        this.transform.Find("ToolList").gameObject.SetActive(true);
                        this.JumpToLayer(toolListMenuId, -1, ScreenArea.Screen_PartI, true);
                    });
                }
                else if (target == (byte)SkillData.SkillTarget.STEnemy)
                {
                    this.SetTargetShow(true, true, this.isPetUseTool);

                    this.cancelBtn.onClick.RemoveAllListeners();
                    this.cancelBtn.onClick.AddListener(delegate ()
                    {
                        this.SetTargetShow(false, true);

                        this.transform.Find("ToolList").gameObject.SetActive(true);
                        this.JumpToLayer(toolListMenuId, -1, ScreenArea.Screen_PartI, true);
                    });
                }
            };


            // Items 11042, 11043 and 11061 through 11071 go through the password-style
            // confirmation; the string it returns is not used by the callback.
            if (item.ItemID == 11042 || item.ItemID == 11043 || (item.ItemID >= 11061 && item.ItemID <= 11071))
            {
                string name = HomeItemData.GetInstance.GetItemName(item.ItemID);
                Global.GetInstance.Fairyland.UseItemPasswordSure(string.Concat("你确定要使用", name, "吗？"), delegate (string pwd)
                {
                    callback();
                }, false, "Are you sure you want to use the " + name + "?");
            }
            else
            {
                // Items 11031 through 11037 get a plain yes/no confirmation, and every other item
                // applies at once.
                if (item.ItemID >= 11031 && item.ItemID <= 11037)
                {
                    string name = HomeItemData.GetInstance.GetItemName(item.ItemID);
                    GameBase.CreateMakeSure(string.Concat("你确定要使用", name, "吗？"), delegate ()
                    {
                        callback();
                    }, null, "Are you sure you want to use the " + name + "?", false);
                }
                else
                {
                    callback();
                }
            }
        });

        // Hovering fills and shows the shared description panel with this item's text.
        go.GetComponent<Button>().onPointerEnter.AddListener(delegate ()
        {
            this.transform.Find("ToolList/Bg/Des/Text").GetComponent<Text>().text = HomeItemData.GetInstance.GetItemDec(item.ItemID);
            this.transform.Find("ToolList/Bg/Des").gameObject.SetActive(true);
        });
        go.GetComponent<Button>().onPointerExit.RemoveAllListeners();
        // Leaving the item hides the description panel again.
        go.GetComponent<Button>().onPointerExit.AddListener(delegate ()
        {
            this.transform.Find("ToolList/Bg/Des").gameObject.SetActive(false);
        });
    }

    //更新宠物列表
    private void OnInitPetListItem(GameObject go, int dataIndex)
    {
        // The pet entry is captured by the click handler below, which reads its uuid.
        HomePet pet = petList[dataIndex];

        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JyPet", PetData.GetInstance.GetIcon(pet.id).ToString(), (obj) =>
        {
            go.transform.Find("Icon").GetComponent<Image>().sprite = obj as Sprite;
        });

        go.transform.Find("Name").GetComponent<Text>().text = pet.name;
        go.transform.Find("Level").GetComponent<Text>().text = pet.level.ToString();

        Button btn = go.GetComponent<Button>();
        // 判断是否出战状态，出战状态禁用按钮
        if (pet.life <= 0 || this.calledPetList.Contains(pet.uuid))
        {
            // Dead pets (life <= 0) and pets whose uuid is already in calledPetList cannot be
            // picked.
            btn.interactable = false;
        }
        else
        {
            btn.interactable = true;
        }
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(delegate ()
        {
            this.transform.Find("PetList").gameObject.SetActive(false);

            // The pet's uuid becomes cmdParam and the command finishes at once with no target
            // step; cmd itself is not changed here.
            cmdParam = pet.uuid.ToString();
            this.OnRoleCmdEnd();
        });
    }

    //宠物技能信息
    private void OnInitPetSkillListItem(GameObject go, int dataIndex)
    {
        // Reset here for the same reason as in the special-skill list, although this binder never
        // disables the button.
        go.GetComponent<Button>().interactable = true;
        Skill skill = petSkillList[dataIndex];
        go.transform.Find("Name").GetComponent<Text>().text = skill.name;
        go.transform.Find("Des").GetComponent<Text>().text = skill.des;
        // Unlike the special-skill list, the icon loads even when its id is 0.
        GameEnvironment.GetInstance.LoadAsset<Sprite>("Icon/JySkill", skill.icon.ToString(), (obj) =>
        {
            go.transform.Find("Icon").GetComponent<Image>().sprite = (Sprite)obj;
        });
        go.transform.Find("CostMp").GetComponent<Text>().text = (UseEnglish ? "MP: " : "真气：") + skill.costMp.ToString();
        if (skill.costMp > curPetHp)
        {
            go.transform.Find("CostMp").GetComponent<Text>().color = Color.red;
        }
        else
        {
            go.transform.Find("CostMp").GetComponent<Text>().color = new Color(0.35f, 0.35f, 0.74f);
        }

        go.transform.Find("TypeBg/Type").GetComponent<Text>().text = SkillData.GetInstance.GetTypeName(skill.type);
        go.transform.Find("TypeBg/Type").GetComponent<Text>().color = SkillData.GetInstance.GetTypeColor(skill.type);

        go.GetComponent<Button>().onClick.RemoveAllListeners();
        go.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            this.transform.Find("PetSkillList").gameObject.SetActive(false);

            // Pet skill ids are stored as ints in petCmdParam, separate from the role's string
            // cmdParam.
            petCmdParam = skill.id;

            if (skill.target == (byte)SkillData.SkillTarget.STSelf)
            {
                // Self-targeted pet skills aim at the pet's own slot, 6 below the role position.
                petCmdDest = (ushort)(this.myPos - 6);
                this.OnPetCmdEnd();
            }
            else if (skill.target == (byte)SkillData.SkillTarget.STOwn)
            {
                this.SetTargetShow(true, false, true);

                this.cancelBtn.onClick.RemoveAllListeners();
                this.cancelBtn.onClick.AddListener(delegate ()
                {
                    this.SetTargetShow(false, false, true);

                    this.transform.Find("PetSkillList").gameObject.SetActive(true);
                    this.JumpToLayer(petSkillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
            else if (skill.target == (byte)SkillData.SkillTarget.STEnemy)
            {
                this.SetTargetShow(true, true, true);

                this.cancelBtn.onClick.RemoveAllListeners();
                this.cancelBtn.onClick.AddListener(delegate ()
                {
                    this.SetTargetShow(false, true, true);

                    this.transform.Find("PetSkillList").gameObject.SetActive(true);
                    this.JumpToLayer(petSkillListMenuId, -1, ScreenArea.Screen_PartI, true);
                });
            }
        });
    }

    // 时间倒计数
    IEnumerator TimeCalc()
    {
        Text textComp = this.transform.Find("TimeBg/Time").GetComponent<Text>();//该组件是时间倒计时
        // Each pass shows the remaining seconds, waits Delay, then decrements; the loop ends when
        // time reaches 0 or is set to 0 from outside.
        while (time > 0)
        {
            // In auto mode (unAutoBtn visible) with a uuid, the turn is played automatically once
            // time drops below 29. Starting from 30, passes at 30 and 29 run first and the pass at
            // 28 triggers it, so the player gets two ticks before auto acts.
            if (!string.IsNullOrEmpty(this.uuid) && this.unAutoBtn.gameObject.activeInHierarchy && time < 29)//有uuid，即交手
            {
                this.transform.Find("Handle").gameObject.SetActive(false);//战斗隐藏
                OnDoAuto();//自动模式
                yield break;
            }
            textComp.text = time.ToString();//秒表
            if (time > 0 && time < 11)
            {
                // Voice countdown plays only for the last ten seconds, values 10 down to 1.
                AudioManager.PlayAudio(string.Format("Voice/Game/{0}", time), true);//语音读出剩余时间
            }
            yield return Delay;
            time--;
        }
        // Reached only when the loop ends without yield break, that is, when the countdown runs
        // out or time is zeroed while it waits.
        if (!string.IsNullOrEmpty(this.uuid))
        {
            //20级以下的时候 超出限制时间直接默认自动 ，20  级以上的时候点击自动按钮
            if (Global.GetInstance.Fairyland.RoleLv < 20)
            {
                OnDoAuto();
            }
            else
            {
                this.autoBtn.onClick.Invoke();
            }
        }
    }
    // 开启计时
    private void StartTimeCalc()
    {
        this.transform.Find("TimeBg/Wait").gameObject.SetActive(false);//等待图片隐藏
        this.transform.Find("TimeBg").gameObject.SetActive(true);//显示时间图片
        this.transform.Find("TimeBg/Time").gameObject.SetActive(true);//显示秒表倒计时

        // Each turn gets 30 seconds, and waitTime is cleared so the wait timer in UpdateStopTime
        // starts from zero.
        time = 30;
        waitTime = 0;
        // Started by name so that StopCoroutine("TimeCalc") in StopTimeCalc can stop it.
        StartCoroutine("TimeCalc");
    }
    // 停止计时
    private void StopTimeCalc()
    {
        // time == 0 with the Wait image shown is the exact state UpdateStopTime watches for.
        time = 0;
        StopCoroutine("TimeCalc");

        this.transform.Find("TimeBg/Wait").gameObject.SetActive(true);//等待图片显示
        this.transform.Find("TimeBg/Time").gameObject.SetActive(false);//隐藏秒表倒计时
    }
    // 更新停止时间
    private void UpdateStopTime()
    {
        // Waiting time builds up only after the countdown has stopped and the Wait image is
        // showing, meaning the command was sent and the round has not yet resolved.
        if (this.time == 0 && this.transform.Find("TimeBg").gameObject.activeSelf && this.transform.Find("TimeBg/Wait").gameObject.activeSelf)
        {
            waitTime += Time.deltaTime;
            // After more than 60 seconds of waiting while DisconnectNotify is 0, the battle is
            // left and a pull back into it is queued.
            if (waitTime > 60 && Global.GetInstance.FairylandNet.DisconnectNotify == 0)//如果等待大于60秒，且未断线，重新拉取战局信息
            {
                // Cleared first so the recovery runs once per 60-second window, not on every
                // following frame.
                waitTime = 0;
                this.AddCallbackAtEnd(new Action(BattleEnc.PullbackIntoBattle));//战斗结束时加入拉取战斗的动作
                // The quit callback runs every action in callbackList, if the list exists.
                GameEnvironment.GetInstance.QuitBattle(delegate () 
                {
                    if (callbackList != null)
                    {
                        foreach (Action action in callbackList)
                        {
                            action();
                        }
                    }
                });//剔除战局
            }
        }
    }

    private void OnSkillPlanToggle1Change(byte index, bool arg0)//方案选择
    {
        // Choosing a plan restarts its skill cursor at the first entry and stores the plan number
        // 1 to 3; unchecking sets 0, which OnDoAuto treats as using the single auto skill.
        if (arg0)//选中
        {
            this.PlanSkillNum = 0;
            Global.GetInstance.Fairyland.RoleAutoListIndex = index;
        }
        else//取消选中
        {
            Global.GetInstance.Fairyland.RoleAutoListIndex = 0;
        }
    }
    private void OnSkillPlanToggle1Change1(bool arg0)//方案一规划
    {
        this.OnSkillPlanToggle1Change(1, arg0);
    }
    private void OnSkillPlanToggle1Change2(bool arg0)//方案二规划
    {
        this.OnSkillPlanToggle1Change(2, arg0);
    }
    private void OnSkillPlanToggle1Change3(bool arg0)//方案三规划
    {
        this.OnSkillPlanToggle1Change(3, arg0);
    }
    // 执行自动操作
    private void OnDoAuto()
    {
        time = 0;

        // Map 15 uses a fixed rule. With MP above 0, skill 100302 hits a random enemy; otherwise
        // skill 100301 is used on the role's own position. The round is sent straight through
        // BattleRound and the heartbeat stopped, bypassing SendCmd. If there are no enemies,
        // cmdDest keeps its previous value.
        if (Global.GetInstance.Fairyland.CurMapId == 15)//科举的限制时间内自动
        {
            JumpToLayer(this.waitMenuId, -1, ScreenArea.Screen_PartI, true);
            StopTimeCalc();

            if (this.curRoleMp > 0)
            {
                if (enemyTargetList.Count > 0)
                {
                    cmdDest = enemyTargetList[UnityEngine.Random.Range(0, enemyTargetList.Count)].posId;
                }

                BattleEnc.BattleRound(uuid, 1, "100302", cmdDest, 0, 0, 0);
            }
            else
            {
                BattleEnc.BattleRound(uuid, 1, "100301", myPos, 0, 0, 0);
            }

            this.StopHeartBeatCoroutine();

            return;
        }

        GlobalHome Ins = Global.GetInstance.Fairyland;//玩家信息
        int skillID = 0;
        // Plan 0, or map 20, uses RoleAutoSkillId. Otherwise plan numbers 1 to 3 index
        // RoleAutoSkillIdList at 0 to 2.
        if (Ins.RoleAutoListIndex == 0 || Global.GetInstance.Fairyland.CurMapId == 20)//自动技能
        {
            skillID = Ins.RoleAutoSkillId;
        }
        else
        {
            List<int> skillList = Ins.RoleAutoSkillIdList[Ins.RoleAutoListIndex - 1];
            if (skillList == null || skillList.Count == 0)
            {
                skillID = Ins.RoleAutoSkillId;
            }
            else
            {
                // The cursor wraps before reading, so a three-skill plan casts entries 0, 1, 2, 0,
                // and so on across rounds.
                if (PlanSkillNum >= skillList.Count)
                {
                    PlanSkillNum = 0;
                }
                skillID = skillList[PlanSkillNum];
                PlanSkillNum++;
            }
        }

        // A skill id of -1 means defend, the same cmd 3 that OnDefence sends.
        if (skillID == -1)
        {
            cmd = 3;
        }
        else if (skillID == 0 || !myRoleSkillList.Exists(x => x.id == skillID))
        {
            // A skill id of 0, or a skill the role does not have, falls back to the basic attack
            // at a random enemy. Its id is 8001 + school * 2000, so school 2 gives 12001.
            cmd = 1;
            if (enemyTargetList.Count > 0)
            {
                cmdDest = enemyTargetList[UnityEngine.Random.Range(0, enemyTargetList.Count)].posId;
            }
            cmdParam = (8001 + EstablishData.GetInstance.GetSchool(Global.GetInstance.Fairyland.MyRole) * 2000).ToString();
        }
        else
        {
            cmd = 1;
            cmdParam = skillID.ToString();
            // Find cannot miss here because the Exists check above already passed.
            Skill skill = myRoleSkillList.Find(x => x.id == skillID);
            if (skill.target == (byte)SkillData.SkillTarget.STOwn)
            {
                if (selfTargetList.Count > 0)
                {
                    cmdDest = selfTargetList[UnityEngine.Random.Range(0, selfTargetList.Count)].posId;
                }
            }
            else if (skill.target == (byte)SkillData.SkillTarget.STEnemy)
            {
                if (enemyTargetList.Count > 0)
                {
                    cmdDest = enemyTargetList[UnityEngine.Random.Range(0, enemyTargetList.Count)].posId;
                }
            }
            else
            {
                // Any target type other than own-side or enemy aims at the role's own position.
                cmdDest = this.myPos;
            }
        }

        // Pet commands are filled only while a pet is on the field.
        if (this.curPet != null)
        {
            if (Ins.PetAutoSkillId == -1)
            {
                petCmd = 3;
            }
            else if (Ins.PetAutoSkillId == 0 || ((Ins.PetAutoSkillId >= 120000 && Ins.PetAutoSkillId < 120006) || 
                !this.petSkillList.Exists(x => x.id == Ins.PetAutoSkillId) || (this.roles[myPos - 6] != null && this.roles[myPos - 6].HasBuff(19))))
            {
                // The pet falls back to its basic attack in four cases: the auto skill is 0, it
                // lies in 120000 to 120005, the pet lacks it, or the pet's slot has buff 19. Pets
                // 401 and 402 use exp * 2000 + 8001; others use 120000 + petType.
                petCmd = 1;

                if (curPet.id == 401 || curPet.id == 402)
                {
                    petCmdParam = curPet.exp * 2000 + 8001;
                }
                else
                {
                    petCmdParam = 120000 + curPet.petType;
                }
                
                if (enemyTargetList.Count > 0)
                {
                    petCmdDest = enemyTargetList[UnityEngine.Random.Range(0, enemyTargetList.Count)].posId;
                }
            }
            else
            {
                petCmd = 1;
                // A configured pet skill always aims at a random enemy, whatever its target type.
                petCmdParam = Ins.PetAutoSkillId;
                if (enemyTargetList.Count > 0)
                {
                    petCmdDest = enemyTargetList[UnityEngine.Random.Range(0, enemyTargetList.Count)].posId;
                }
            }
        }

        // SendCmd sends the role command and any pet command filled in above.
        this.SendCmd();
    }
    // 退出观战
    private void OnQuitLook()
    {
        // The server is told first that the player stopped watching; then the client leaves the
        // battle and runs the queued callbacks.
        BattleEnc.BattleQuitLook();
        GameEnvironment.GetInstance.QuitBattle(delegate () //剔除局
        {
            if (callbackList != null)
            {
                foreach (Action action in callbackList)
                {
                    action();
                }
            }
        });
    }
    private void OnQuit()//退出操作
    {
        //道馆禁止逃跑
        if (Global.GetInstance.Fairyland.CurMapId == 15)
        {
            // Map 15 forbids fleeing outright, before any dialog appears.
            GameBase.Msg("此战斗无法逃跑", "In this battle, there is no possibility of retreat.", true);
            return;
        }

        if (this.unAutoBtn.gameObject.activeInHierarchy)//取消自动
        {
            // Auto mode is turned off before the dialog, so an auto turn does not fire while the
            // player decides.
            this.unAutoBtn.onClick.Invoke();
        }

        GameBase.CreateMakeSure("你确定撤离战场吗？", delegate ()//确认
        {
            // cmd 5 is set only when the retreat is confirmed; cancelling leaves cmd unchanged.
            cmd = 5;
            this.OnRoleCmdEnd();//确定逃跑指令
        }, null, "Are you sure you want to retreat?", false);
    }
    // 使用技能：休息状态下只能确认无效操作，否则打开技能列表
    private void OnSkill()
    {
        // With no role in the player's slot, the button does nothing.
        if (roles[myPos] == null)
        {
            return;
        }

        // Buff 28 is the resting state the dialog text names. While resting, the only path offered
        // is a confirmed no-op turn sent as cmd 3.
        if (roles[myPos].HasBuff(28))
        {
            GameBase.CreateMakeSure("休息状态无法使用技能，但可以使用道具或召唤宠物，你确定要继续无效操作吗？", delegate ()
            {
                cmd = 3;
                this.OnRoleCmdEnd();
            }, null, "Skills cannot be used in the resting state, but you can use items or summon pets. Do you want to continue invalid operation?", false);
        }
        else
        {
            // An empty skill list returns silently, unlike the special-skill and item buttons,
            // which show a message.
            if (this.myRoleSkillList.Count == 0)
            {
                return;
            }

            if (this.unAutoBtn.gameObject.activeInHierarchy)//取消自动
            {
                this.unAutoBtn.onClick.Invoke();
            }

            // The scrolling list is cleared, sized to the skill count and scrolled back to the
            // first entry before it is shown.
            this.myRoleSkillListWarpContent.ClearAll();
            this.myRoleSkillListWarpContent.Init(this.myRoleSkillList.Count, 0);
            this.myRoleSkillListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
            this.transform.Find("SkillList").gameObject.SetActive(true);
            this.JumpToLayer(this.skillListMenuId, -1, ScreenArea.Screen_PartI, true);

            // cmd is set to 1 when the list opens; the skill id and target are filled in later,
            // when an entry is clicked.
            cmd = 1;
        }
    }

    //使用特技初始化
    private void OnEquipSkill()
    {
        if (roles[myPos] == null)
        {
            return;
        }

        //特定地图内禁止特技
        if (Global.GetInstance.Fairyland.CurMapId == 254 && Global.GetInstance.Fairyland.FubenId == 6)
        {
            // Map 254 with FubenId 6 blocks special skills, and map 15 below does the same; both
            // checks run before the resting check.
            GameBase.Msg("此副本内战斗无法使用特技", "Special skills cannot be used in battles with this instance.", true);
            return;
        }

        //道馆禁止特技
        if (Global.GetInstance.Fairyland.CurMapId == 15)
        {
            GameBase.Msg("此战斗无法使用特技", "Special skills cannot be used in this battle.", true);
            return;
        }

        if (roles[myPos].HasBuff(28))
        {
            GameBase.CreateMakeSure("休息状态无法使用特技，但可以使用道具或召唤宠物，你确定要继续无效操作吗？", delegate ()
            {
                cmd = 3;
                this.OnRoleCmdEnd();
            }, null, "Special skills cannot be used in the resting state, but you can use items or summon pets. Do you want to continue invalid operation?", false);
        }
        else
        {
            if (myRoleEquipSkillList.Count == 0)
            {
                // Unlike OnSkill, an empty special-skill list tells the player why nothing opened.
                GameBase.Msg("你没有可使用特技", "You don’t have any special skills available for use.", true);
                return;
            }

            if (this.unAutoBtn.gameObject.activeInHierarchy)//取消自动
            {
                this.unAutoBtn.onClick.Invoke();
            }

            this.myRoleEquipSkillListWarpContent.ClearAll();
            this.myRoleEquipSkillListWarpContent.Init(this.myRoleEquipSkillList.Count, 0);
            this.myRoleEquipSkillListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
            this.transform.Find("EquipSkillList").gameObject.SetActive(true);
            this.JumpToLayer(this.equipSkillListMenuId, -1, ScreenArea.Screen_PartI, true);

            // Special skills share cmd 1 with ordinary skills; only the id in cmdParam tells them
            // apart.
            cmd = 1;
        }
    }

    /// <summary>
    /// Opens the item list for the role. No resting check is done here, so items stay usable while
    /// resting, as the resting dialogs say.
    /// </summary>
    private void OnTool()
    {
        if (roles[myPos] == null)
        {
            return;
        }

        //道馆禁止道具
        if (Global.GetInstance.Fairyland.CurMapId == 15)
        {
            GameBase.Msg("此战斗无法使用道具", "Items cannot be used in this battle.", true);
            return;
        }

        //特定地图禁止道具
        if (Global.GetInstance.Fairyland.CurMapId == 254 && Global.GetInstance.Fairyland.FubenId == 6)
        {
            GameBase.Msg("此副本内战斗无法使用道具", "Items cannot be used in battles with this instance.", true);
            return;
        }

        // usePropTimes at 0 means the per-battle item limit is used up; this method only reads the
        // counter.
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

        // Clearing the flag makes the item list write the role's command fields rather than the
        // pet's.
        this.isPetUseTool = false;

        if (this.unAutoBtn.gameObject.activeInHierarchy)//取消自动
        {
            this.unAutoBtn.onClick.Invoke();
        }

        this.toolListWarpContent.ClearAll();
        this.toolListWarpContent.Init(this.toolList.Count, 0);
        this.toolListWarpContent.setScrollItem(0, GesturesDirection.GD_RIGHT);
        this.transform.Find("ToolList").gameObject.SetActive(true);
        this.JumpToLayer(this.toolListMenuId, -1, ScreenArea.Screen_PartI, true);

        // cmd 2 marks an item command; the item id and target are filled in when an entry is
        // clicked.
        cmd = 2;
    }
    // 防御：指令用3， 但还是要做检查
    private void OnDefence()
    {
        if (roles[myPos] == null)
        {
            return;
        }

        // Resting still ends up as cmd 3, but only after the player confirms the no-op; otherwise
        // defend is sent at once.
        if (roles[myPos].HasBuff(28))
        {
            GameBase.CreateMakeSure("休息状态无法防御，但可以使用道具或召唤宠物，你确定要继续无效操作吗？", delegate ()
            {
                cmd = 3;
                this.OnRoleCmdEnd();
            }, null, "Defense cannot be activated in the resting state, but you can use items or summon pets. Do you want to continue invalid operation?", false);
        }
        else
        {
            cmd = 3;
            this.OnRoleCmdEnd();
        }
    }
}
