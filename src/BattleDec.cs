/*
 * Turns server battle messages, which are keyed ActionResult records, into client packet objects
 * and passes them to the Battle scene layer. OnBattleStart builds a BattlePack_Start with roles,
 * positions and the local player's skills. OnBattleRound builds a BattlePack_Round with speech,
 * buff changes, actions and role snapshots. Two static fields are shared: battlePack holds a start
 * message that arrives too early, and battleRem, while non-null, collects start and round packs
 * instead of playing them, until OnBattleReview state 1 replays them. Each record packs the camp
 * in the high nibble and the slot in the low nibble, and positions are remapped so the local camp
 * holds 0–11 and the other camp 12 and up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// All members are static, so every caller shares the two fields below.
/// </summary>
public class BattleDec
{
    /// <summary>
    /// Set only when a start message arrives before loading has finished or while
    /// BattleEnc.IsPullbackIntoBattle is true. It is cleared as soon as OnBattleStart fully
    /// processes a start message.
    /// </summary>
    public static ActionResult battlePack;

    /// <summary>
    /// Null during live play. Between review state 0 and the replay callback it is non-null, and
    /// then OnBattleStart stores its pack in startPack and OnBattleRound appends to roundPackList
    /// instead of driving a Battle layer.
    /// </summary>
    public static GlobalHome.BattleRemItem battleRem;

    /// <summary>
    /// State 0 starts a fresh recording. State 1 loads the battle layer and replays what was
    /// recorded. Any other state does nothing.
    /// </summary>
    public static void OnBattleReview(ActionResult actionResult)
    {
        byte state = (byte)actionResult["State"];
        if (state == 0)
        {
            battleRem = new GlobalHome.BattleRemItem();
            return;
        }
        if (state == 1)
        {
            // Returning here leaves battleRem set, so later start and round messages keep being
            // recorded rather than played.
            if (GameEnvironment.GetInstance.isInBattle)
            {
                return;
            }
            GameEnvironment.GetInstance.LoadBattle(delegate (Battle battleLayer)
            {
                battleLayer.Replay(battleRem.startPack, battleRem.roundPackList, 2);
                // Cleared inside the load callback, so messages that arrive before the layer
                // finishes loading are still recorded. After this, later messages go to live play.
                battleRem = null;
            });
        }
    }

    /// <summary>
    /// Has three early exits before decoding. A null message is logged. A battle already in
    /// progress queues this message until that battle ends. A start that arrives before loading
    /// ends, or during a pullback, is stashed in battlePack.
    /// </summary>
    public static void OnBattleStart(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取战斗数据失败");
            return;
        }
        if (GameEnvironment.GetInstance.isInBattle && GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle") != null)
        {
            // The queued callback calls this same method with the same message, so every check
            // runs again once the current battle ends.
            GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle").AddCallbackAtEnd(delegate
            {
                OnBattleStart(actionResult);
            });
            return;
        }
        if (!GameEnvironment.GetInstance.isLoadend || BattleEnc.IsPullbackIntoBattle)
        {
            battlePack = actionResult;
            return;
        }
        // This message is being handled now, so any earlier stashed start is dropped.
        battlePack = null;
        BattlePack_Start battlePack_Start = new BattlePack_Start();
        battlePack_Start.roleList = new List<Role_Pack>();
        battlePack_Start.myRoleSkillList = new List<Skill>();
        battlePack_Start.summonedPetList = new List<string>();
        // Bits of flag: 0x40 hides the button, 0x20 marks PvP, 0x10 means an environment value is
        // present, and 0x80 means a tip is present. For example, flag 0x30 sets isPvp, reads
        // environment and leaves isHideBtn at its default.
        byte hideTip = (byte)actionResult["flag"];
        if ((hideTip & 0x40) != 0)
        {
            battlePack_Start.isHideBtn = 1;
        }
        battlePack_Start.isPvp = (hideTip & 0x20) != 0;
        if ((hideTip & 0x10) != 0)
        {
            battlePack_Start.environment = (int)actionResult["environment"];
        }
        battlePack_Start.roundNum = (byte)actionResult["round"];
        // The tip is shown only when the pack starts at round 1 and bit 0x80 is set.
        if (battlePack_Start.roundNum == 1 && (hideTip & 0x80) != 0)
        {
            string senderName = string.Empty;
            string text = (string)actionResult["Tip"];
            // The tip has the form sender@text. Without an '@', the sender stays empty and the
            // whole string is the message. A sender of "%m" followed by an integer becomes that
            // monster's name: "%m12@hello" calls GetName(12) and leaves the text "hello".
            int num = text.IndexOf('@');
            if (num != -1)
            {
                senderName = text.Substring(0, num);
                int result;
                if (senderName.StartsWith("%m") && int.TryParse(senderName.Substring(2), out result))
                {
                    senderName = MonsterData.GetInstance.GetName(result);
                }
                text = text.Substring(num + 1);
            }
            // The tip goes both to an on-screen message and, if the ChatJy layer exists, to team
            // chat.
            GameBase.Msg(749, isPlayTts: false, senderName, text);
            ChatInfo chatInfo = new ChatInfo();
            chatInfo.senderName = senderName;
            chatInfo.msg = text;
            ChatJyLayer sceneLayerController = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
            // The chat timestamp is UTC shifted forward by eight hours.
            chatInfo.dateTime = DateTime.UtcNow.AddHours(8.0);
            if (sceneLayerController != null)
            {
                sceneLayerController.AddTeamChat(chatInfo);
            }
        }
        battlePack_Start.battleUuid = (string)actionResult["BattleUUID"];
        // Each Camp entry describes one combatant.
        ActionResult[] array = (ActionResult[])actionResult["Camp"];
        foreach (ActionResult actionResult2 in array)
        {
            Role_Pack role_Pack = new Role_Pack();
            // The high nibble is the camp and the low nibble is the slot. Camp 1 keeps its slot,
            // and any other camp gets slot + 12. For example, 0x15 gives posId 5 and 0x23 gives
            // posId 15. This is camp 1's frame, and it is flipped below when the local camp is not
            // 1.
            byte b = (byte)actionResult2["battlePosCamp"];
            byte type = (byte)((uint)(b >> 4) & 0xFu);
            byte b2 = (byte)(b & 0xF);
            role_Pack.posId = ((type == 1) ? b2 : ((ushort)(b2 + 12)));
            role_Pack.curHp = (int)actionResult2["HP"];
            role_Pack.maxHp = (int)actionResult2["HPLimit"];
            role_Pack.curMp = (int)actionResult2["MP"];
            role_Pack.maxMp = (int)actionResult2["MPLimit"];
            role_Pack.curEp = (int)actionResult2["EP"];
            role_Pack.name = (string)actionResult2["RoleName"];
            // Only the start pack converts role names; the round role lists keep the raw name.
            role_Pack.name = GlobalMethod.PlatformUtf8ToSystem(role_Pack.name);
            ushort num2 = (byte)actionResult2["RoleGroupType"];
            _ = (string)actionResult2["ModelId"];
            role_Pack.type = num2;
            // SetModelId gets the original group type, so a type 3 role is parsed as type 3 before
            // it is relabelled as 4 below.
            SetModelId(num2, role_Pack, actionResult2);
            ActionResult[] array2 = (ActionResult[])actionResult2["Buff"];
            for (int j = 0; j < array2.Length; j++)
            {
                role_Pack.buffList.Add((short)array2[j]["ID"]);
            }
            if (num2 == 3)
            {
                role_Pack.type = 4;
            }
            // The RoleId is an int reinterpreted as uint so it can be compared with the stored
            // role ids.
            uint num3 = (uint)(int)actionResult2["RoleId"];
            // Type 1 entries that are not the local RoleId become type 0, so only the local player
            // stays type 1. When spectating (empty battleUuid), the watched role sets myCamp but
            // not myPos.
            if (role_Pack.type == 1)
            {
                if (num3 != Global.GetInstance.Fairyland.RoleId)
                {
                    role_Pack.type = 0;
                    if (string.IsNullOrEmpty(battlePack_Start.battleUuid) && num3 == Global.GetInstance.Fairyland.WatchBattleRoleId)
                    {
                        battlePack_Start.myCamp = type;
                    }
                }
                else
                {
                    // The local player's entry supplies myCamp, myPos, skills, prop-use count and
                    // summoned pets.
                    battlePack_Start.myCamp = type;
                    battlePack_Start.myPos = role_Pack.posId;
                    ActionResult[] array3 = (ActionResult[])actionResult2["SkillId"];
                    // Cooldowns are read at the same index k as SkillId, so the two arrays pair by
                    // position.
                    ActionResult[] array4 = (ActionResult[])actionResult2["SkillCoolDown"];
                    Debug.Log("skillListL:" + array3.Length);
                    for (int k = 0; k < array3.Length; k++)
                    {
                        Skill skill = new Skill((int)array3[k]["skillId"], Global.GetInstance.Fairyland.RoleLv);
                        short num4 = (short)array4[k]["coolDown"];
                        // Turns the remaining cooldown back into a last-use round: round - (cool -
                        // remaining + 1). For example, round 5, cool 3 and remaining 2 give 5 - 2
                        // = 3.
                        skill.lastUseRound = (short)(battlePack_Start.roundNum - (skill.cool - num4 + 1));
                        battlePack_Start.myRoleSkillList.Add(skill);
                    }
                    battlePack_Start.usePropTimes = (byte)actionResult2["usePropTimes"];
                    ActionResult[] array5 = (ActionResult[])actionResult2["SummonedPet"];
                    for (int l = 0; l < array5.Length; l++)
                    {
                        battlePack_Start.summonedPetList.Add((string)array5[l]["PetUUID"]);
                    }
                }
            }
            battlePack_Start.roleList.Add(role_Pack);
        }
        // When the local camp is not 1, the two halves are swapped so the local side sits at 0–11.
        // For example, 14 becomes 2 and 3 becomes 15. myPos is then re-read from the type 1 entry,
        // which by now can only be the local player.
        if (battlePack_Start.myCamp != 1)
        {
            for (int m = 0; m < battlePack_Start.roleList.Count; m++)
            {
                if (battlePack_Start.roleList[m].posId > 11)
                {
                    battlePack_Start.roleList[m].posId -= 12;
                }
                else
                {
                    battlePack_Start.roleList[m].posId += 12;
                }
                if (battlePack_Start.roleList[m].type == 1)
                {
                    battlePack_Start.myPos = battlePack_Start.roleList[m].posId;
                }
            }
        }
        // In live play the pack goes to a newly loaded battle layer. While recording, it is kept
        // for replay.
        if (battleRem == null)
        {
            GameEnvironment.GetInstance.LoadBattle(delegate (Battle battleLayer)
            {
                // These assignments run only once the layer has loaded, inside the callback.
                battleLayer.myCamp = battlePack_Start.myCamp;
                battleLayer.myPos = battlePack_Start.myPos;
                battleLayer.pack = battlePack_Start;
            });
        }
        else
        {
            battleRem.startPack = battlePack_Start;
        }
    }

    /// <summary>
    /// For group types 2 and 5, ModelId has the form model_uuid: the first part becomes modelId and
    /// the second becomes uuid, and anything after a second '_' is ignored. For example, "A_B"
    /// gives modelId "A" and uuid "B". At least one '_' is required there. Other types keep the
    /// whole string as modelId.
    /// </summary>
    private static void SetModelId(ushort type, Role_Pack role, ActionResult ar)
    {
        string text = (string)ar["ModelId"];
        if (type == 2 || 5 == type)
        {
            string[] array = text.Split('_');
            role.modelId = array[0];
            role.uuid = array[1];
        }
        else
        {
            role.modelId = text;
        }
    }

    /// <summary>
    /// Decodes one round into a BattlePack_Round. The local camp and position come from the live
    /// Battle layer, or from the recorded startPack while recording. The recorded case therefore
    /// needs OnBattleStart to have run first. In live mode, the method returns if no Battle layer
    /// exists.
    /// </summary>
    public static void OnBattleRound(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取战斗数据失败");
            return;
        }
        Battle battle = null;
        byte myCamp;
        ushort num;
        if (battleRem == null)
        {
            battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (battle == null)
            {
                return;
            }
            myCamp = battle.myCamp;
            num = battle.myPos;
        }
        else
        {
            myCamp = battleRem.startPack.myCamp;
            num = battleRem.startPack.myPos;
        }
        BattlePack_Round battlePack_Round = new BattlePack_Round();
        battlePack_Round.round = (byte)actionResult["round"];
        battlePack_Round.winner = (byte)actionResult["WinPart"];
        // WinPart 0 means no winner yet. Otherwise, when the local camp is not 1, sides 1 and 2
        // are swapped to match the remapped positions. For example, WinPart 1 with myCamp 2
        // becomes 2.
        if (battlePack_Round.winner > 0 && myCamp != 1)
        {
            battlePack_Round.winner = (byte)(3 - battlePack_Round.winner);
        }
        battlePack_Round.sayList_preRound = new List<Say_Pack>();
        battlePack_Round.sayList_aftRound = new List<Say_Pack>();
        ActionResult[] array = (ActionResult[])actionResult["ActiveTimeSay"];
        foreach (ActionResult actionResult2 in array)
        {
            Say_Pack say_Pack = new Say_Pack();
            byte camppos = (byte)actionResult2["battlePosCamp"];
            say_Pack.posId = GetPosId(camppos, myCamp);
            say_Pack.sayStr = (string)actionResult2["say"];
            byte b = (say_Pack.activeTime = (byte)actionResult2["ActiveTime"]);
            // For round-level speech, (b & 5) == 5 is checked first and marks after-round speech,
            // then (b & 6) == 6 marks before-round speech. A value of 7 matches both and counts as
            // after-round. Values that match neither mask are dropped.
            if ((b & 5) == 5)
            {
                battlePack_Round.sayList_aftRound.Add(say_Pack);
            }
            else if ((b & 6) == 6)
            {
                battlePack_Round.sayList_preRound.Add(say_Pack);
            }
        }
        // Role snapshots taken before the round. Unlike the start pack, names are not converted
        // and group type 3 is not relabelled as 4.
        battlePack_Round.roleList_preRound = new List<Role_Pack>();
        ActionResult[] array2 = (ActionResult[])actionResult["PreRoundBattleEntityList"];
        foreach (ActionResult actionResult3 in array2)
        {
            Role_Pack role_Pack = new Role_Pack();
            byte camppos2 = (byte)actionResult3["battlePosCamp"];
            role_Pack.posId = GetPosId(camppos2, myCamp);
            role_Pack.curHp = (int)actionResult3["HP"];
            role_Pack.maxHp = (int)actionResult3["HPLimit"];
            role_Pack.curMp = (int)actionResult3["MP"];
            role_Pack.maxMp = (int)actionResult3["MPLimit"];
            role_Pack.curEp = (int)actionResult3["EP"];
            role_Pack.name = (string)actionResult3["RoleName"];
            ushort num2 = (byte)actionResult3["RoleGroupType"];
            role_Pack.type = num2;
            SetModelId(num2, role_Pack, actionResult3);
            uint num3 = (uint)(int)actionResult3["RoleId"];
            // Any type 1 role other than the local player becomes type 0, the same rule
            // OnBattleStart applies.
            if (num2 == 1 && num3 != Global.GetInstance.Fairyland.RoleId)
            {
                role_Pack.type = 0;
            }
            battlePack_Round.roleList_preRound.Add(role_Pack);
        }
        battlePack_Round.buffChangeList_preRound = new List<BuffChange_Pack>();
        ActionResult[] array3 = (ActionResult[])actionResult["AddDelBuffPreRoundList"];
        foreach (ActionResult actionResult4 in array3)
        {
            BuffChange_Pack buffChange_Pack = new BuffChange_Pack();
            byte camppos3 = (byte)actionResult4["battlePosCamp"];
            buffChange_Pack.posId = GetPosId(camppos3, myCamp);
            // OptType 1 means the buff was gained, and any other value means it was removed.
            buffChange_Pack.isGet = (((byte)actionResult4["OptType"] == 1) ? true : false);
            buffChange_Pack.buffId = (short)actionResult4["buffId"];
            battlePack_Round.buffChangeList_preRound.Add(buffChange_Pack);
        }
        // Each buff effect carries its own nested list of buff changes. Every buff-effect list in
        // this method reads that nested list under the key AddDelBuffPreRoundList.
        battlePack_Round.buffEffectList_preRound = new List<BuffEffect_Pack>();
        ActionResult[] array4 = (ActionResult[])actionResult["PreRoundBuffList"];
        foreach (ActionResult actionResult5 in array4)
        {
            BuffEffect_Pack buffEffect_Pack = new BuffEffect_Pack();
            byte camppos4 = (byte)actionResult5["battlePosCamp"];
            buffEffect_Pack.posId = GetPosId(camppos4, myCamp);
            buffEffect_Pack.buffId = (short)actionResult5["buffId"];
            buffEffect_Pack.effectType = (byte)actionResult5["effectType"];
            buffEffect_Pack.effectValue = (int)actionResult5["buffValue"];
            buffEffect_Pack.hp = (int)actionResult5["HP"];
            buffEffect_Pack.mp = (int)actionResult5["MP"];
            buffEffect_Pack.ep = (int)actionResult5["EP"];
            buffEffect_Pack.buffChangeList = new List<BuffChange_Pack>();
            ActionResult[] array5 = (ActionResult[])actionResult5["AddDelBuffPreRoundList"];
            foreach (ActionResult actionResult6 in array5)
            {
                BuffChange_Pack buffChange_Pack2 = new BuffChange_Pack();
                byte camppos5 = (byte)actionResult6["battlePosCamp"];
                buffChange_Pack2.posId = GetPosId(camppos5, myCamp);
                buffChange_Pack2.isGet = (((byte)actionResult6["OptType"] == 1) ? true : false);
                buffChange_Pack2.buffId = (short)actionResult6["buffId"];
                buffEffect_Pack.buffChangeList.Add(buffChange_Pack2);
            }
            battlePack_Round.buffEffectList_preRound.Add(buffEffect_Pack);
        }
        // Each action is decoded in turn: its speech, buff effects before it, targets grouped by
        // Order, buff effects after it, and role snapshots after it.
        battlePack_Round.actionList = new List<Action_Pack>();
        ActionResult[] array6 = (ActionResult[])actionResult["actionList"];
        foreach (ActionResult actionResult7 in array6)
        {
            Action_Pack action_Pack = new Action_Pack();
            byte camppos6 = (byte)actionResult7["battlePosCamp"];
            action_Pack.posId = GetPosId(camppos6, myCamp);
            action_Pack.skillId = (int)actionResult7["skillId"];
            action_Pack.forbid = (byte)actionResult7["forbitAction"];
            action_Pack.hpChange = (int)actionResult7["VaryHP"];
            action_Pack.hp = (int)actionResult7["Hp"];
            action_Pack.mp = (int)actionResult7["Mp"];
            action_Pack.ep = (int)actionResult7["Ep"];
            action_Pack.sayList_preAction = new List<Say_Pack>();
            action_Pack.sayList_aftAction = new List<Say_Pack>();
            ActionResult[] array7 = (ActionResult[])actionResult7["ActiveTimeSay"];
            foreach (ActionResult actionResult8 in array7)
            {
                Say_Pack say_Pack2 = new Say_Pack();
                byte camppos7 = (byte)actionResult8["battlePosCamp"];
                say_Pack2.posId = GetPosId(camppos7, myCamp);
                say_Pack2.sayStr = (string)actionResult8["say"];
                byte b2 = (say_Pack2.activeTime = (byte)actionResult8["ActiveTime"]);
                // The mask 3 is tested first, so an ActiveTime that matches both masks counts as
                // after-action speech.
                if ((b2 & 3) == 3)
                {
                    action_Pack.sayList_aftAction.Add(say_Pack2);
                }
                else if ((b2 & 2) == 2)
                {
                    action_Pack.sayList_preAction.Add(say_Pack2);
                }
            }
            action_Pack.buffEffectList_preAction = new List<BuffEffect_Pack>();
            ActionResult[] array8 = (ActionResult[])actionResult7["PreActionBuffList"];
            foreach (ActionResult actionResult9 in array8)
            {
                BuffEffect_Pack buffEffect_Pack2 = new BuffEffect_Pack();
                byte camppos8 = (byte)actionResult9["battlePosCamp"];
                buffEffect_Pack2.posId = GetPosId(camppos8, myCamp);
                buffEffect_Pack2.buffId = (short)actionResult9["buffId"];
                buffEffect_Pack2.effectType = (byte)actionResult9["effectType"];
                buffEffect_Pack2.effectValue = (int)actionResult9["buffValue"];
                buffEffect_Pack2.hp = (int)actionResult9["HP"];
                buffEffect_Pack2.mp = (int)actionResult9["MP"];
                buffEffect_Pack2.ep = (int)actionResult9["EP"];
                buffEffect_Pack2.buffChangeList = new List<BuffChange_Pack>();
                ActionResult[] array9 = (ActionResult[])actionResult9["AddDelBuffPreRoundList"];
                foreach (ActionResult actionResult10 in array9)
                {
                    BuffChange_Pack buffChange_Pack3 = new BuffChange_Pack();
                    byte camppos9 = (byte)actionResult10["battlePosCamp"];
                    buffChange_Pack3.posId = GetPosId(camppos9, myCamp);
                    buffChange_Pack3.isGet = (((byte)actionResult10["OptType"] == 1) ? true : false);
                    buffChange_Pack3.buffId = (short)actionResult10["buffId"];
                    buffEffect_Pack2.buffChangeList.Add(buffChange_Pack3);
                }
                action_Pack.buffEffectList_preAction.Add(buffEffect_Pack2);
            }
            action_Pack.targetLists = new List<ActionTargets_Pack>();
            ActionResult[] array10 = (ActionResult[])actionResult7["skillTargetList"];
            foreach (ActionResult actionResult11 in array10)
            {
                ActionTarget_Pack atp = new ActionTarget_Pack();
                byte camppos10 = (byte)actionResult11["battlePosCamp"];
                atp.posId = GetPosId(camppos10, myCamp);
                // Effect bits: 1 dodge, 2 crit, 4 defence, 8 dead, 0x40 getHp, 0x80 traceHit,
                // 0x100 block, 0x200 nonTarget, 0x400 protected, 0x800 protector. Bit 0x10 sets
                // hitType 1, and 0x20 sets it to 2 only when 0x10 is clear. For example, 0x0A
                // marks crit and dead with hitType 0.
                ushort num3 = (ushort)actionResult11["effect"];
                atp.isDuck = (num3 & 1) != 0;
                atp.isCrits = (num3 & 2) != 0;
                atp.isDefence = (num3 & 4) != 0;
                atp.isDead = (num3 & 8) != 0;
                atp.getHp = (num3 & 0x40) != 0;
                atp.isTraceHit = (num3 & 0x80) != 0;
                atp.isBlock = (num3 & 0x100) != 0;
                atp.nonTarget = (num3 & 0x200) != 0;
                atp.isProtected = (num3 & 0x400) != 0;
                atp.isProtecter = (num3 & 0x800) != 0;
                if ((num3 & 0x10) != 0)
                {
                    atp.hitType = 1;
                }
                else if ((num3 & 0x20) != 0)
                {
                    atp.hitType = 2;
                }
                else
                {
                    atp.hitType = 0;
                }
                atp.hpChange = (int)actionResult11["VaryHP"];
                atp.hp = (int)actionResult11["HP"];
                atp.mp = (int)actionResult11["MP"];
                atp.ep = (int)actionResult11["EP"];
                // Order is a 1-based group index, and targets with the same Order share one
                // ActionTargets_Pack.
                ushort num4 = (byte)actionResult11["Order"];
                atp.sayList_onGet = new List<Say_Pack>();
                ActionResult[] array11 = (ActionResult[])actionResult11["ActiveTimeSay"];
                foreach (ActionResult actionResult12 in array11)
                {
                    Say_Pack say_Pack3 = new Say_Pack();
                    byte camppos11 = (byte)actionResult12["battlePosCamp"];
                    say_Pack3.posId = GetPosId(camppos11, myCamp);
                    say_Pack3.sayStr = (string)actionResult12["say"];
                    byte b3 = (say_Pack3.activeTime = (byte)actionResult12["ActiveTime"]);
                    // Speech attached to a target is kept only when bit 4 of ActiveTime is set.
                    if ((b3 & 4) == 4)
                    {
                        atp.sayList_onGet.Add(say_Pack3);
                    }
                }
                atp.buffChangeList_aftAction = new List<BuffChange_Pack>();
                ActionResult[] array12 = (ActionResult[])actionResult11["AddDelBuffList"];
                foreach (ActionResult actionResult13 in array12)
                {
                    BuffChange_Pack buffChange_Pack4 = new BuffChange_Pack();
                    byte camppos12 = (byte)actionResult13["battlePosCamp"];
                    buffChange_Pack4.posId = GetPosId(camppos12, myCamp);
                    buffChange_Pack4.isGet = (((byte)actionResult13["OptType"] == 1) ? true : false);
                    buffChange_Pack4.buffId = (short)actionResult13["buffId"];
                    atp.buffChangeList_aftAction.Add(buffChange_Pack4);
                }
                atp.buffEffectList_onGet = new List<BuffEffect_Pack>();
                ActionResult[] array13 = (ActionResult[])actionResult11["buffList"];
                foreach (ActionResult actionResult14 in array13)
                {
                    BuffEffect_Pack buffEffect_Pack3 = new BuffEffect_Pack();
                    byte camppos13 = (byte)actionResult14["battlePosCamp"];
                    buffEffect_Pack3.posId = GetPosId(camppos13, myCamp);
                    buffEffect_Pack3.buffId = (short)actionResult14["buffId"];
                    buffEffect_Pack3.effectType = (byte)actionResult14["effectType"];
                    buffEffect_Pack3.effectValue = (int)actionResult14["buffValue"];
                    buffEffect_Pack3.hp = (int)actionResult14["HP"];
                    buffEffect_Pack3.mp = (int)actionResult14["MP"];
                    buffEffect_Pack3.ep = (int)actionResult14["EP"];
                    buffEffect_Pack3.buffChangeList = new List<BuffChange_Pack>();
                    ActionResult[] array14 = (ActionResult[])actionResult14["AddDelBuffPreRoundList"];
                    foreach (ActionResult actionResult15 in array14)
                    {
                        BuffChange_Pack buffChange_Pack5 = new BuffChange_Pack();
                        byte camppos14 = (byte)actionResult15["battlePosCamp"];
                        buffChange_Pack5.posId = GetPosId(camppos14, myCamp);
                        buffChange_Pack5.isGet = (((byte)actionResult15["OptType"] == 1) ? true : false);
                        buffChange_Pack5.buffId = (short)actionResult15["buffId"];
                        buffEffect_Pack3.buffChangeList.Add(buffChange_Pack5);
                    }
                    atp.buffEffectList_onGet.Add(buffEffect_Pack3);
                }
                // At most one group is appended per target, and only when Order exceeds the
                // current count. Order must therefore be at least 1 and at most one above the
                // existing count. For example, orders 1, 1, 2 build two groups.
                if (num4 > action_Pack.targetLists.Count)
                {
                    ActionTargets_Pack item = new ActionTargets_Pack
                    {
                        targetList = new List<ActionTarget_Pack>()
                    };
                    action_Pack.targetLists.Add(item);
                }
                // The assert and the error log report an Order that has no matching group before
                // the index below uses it.
                Debug.Assert(num4 - 1 < action_Pack.targetLists.Count());
                if (num4 - 1 >= action_Pack.targetLists.Count())
                {
                    Debug.LogError("action.targetLists.Count=" + action_Pack.targetLists.Count + ",order =" + num4);
                }
                action_Pack.targetLists[num4 - 1].targetList.Add(atp);
            }
            action_Pack.buffEffectList_aftAction = new List<BuffEffect_Pack>();
            ActionResult[] array15 = (ActionResult[])actionResult7["AfterActionBuffList"];
            foreach (ActionResult actionResult16 in array15)
            {
                BuffEffect_Pack buffEffect_Pack4 = new BuffEffect_Pack();
                byte camppos15 = (byte)actionResult16["battlePosCamp"];
                buffEffect_Pack4.posId = GetPosId(camppos15, myCamp);
                buffEffect_Pack4.buffId = (short)actionResult16["buffId"];
                buffEffect_Pack4.effectType = (byte)actionResult16["effectType"];
                buffEffect_Pack4.effectValue = (int)actionResult16["buffValue"];
                buffEffect_Pack4.hp = (int)actionResult16["HP"];
                buffEffect_Pack4.mp = (int)actionResult16["MP"];
                buffEffect_Pack4.ep = (int)actionResult16["EP"];
                buffEffect_Pack4.buffChangeList = new List<BuffChange_Pack>();
                ActionResult[] array16 = (ActionResult[])actionResult16["AddDelBuffPreRoundList"];
                foreach (ActionResult actionResult17 in array16)
                {
                    BuffChange_Pack buffChange_Pack6 = new BuffChange_Pack();
                    byte camppos16 = (byte)actionResult17["battlePosCamp"];
                    buffChange_Pack6.posId = GetPosId(camppos16, myCamp);
                    buffChange_Pack6.isGet = (((byte)actionResult17["OptType"] == 1) ? true : false);
                    buffChange_Pack6.buffId = (short)actionResult17["buffId"];
                    buffEffect_Pack4.buffChangeList.Add(buffChange_Pack6);
                }
                action_Pack.buffEffectList_aftAction.Add(buffEffect_Pack4);
            }
            action_Pack.roleList_aftAction = new List<Role_Pack>();
            ActionResult[] array17 = (ActionResult[])actionResult7["AfterActionBattleEntityList"];
            foreach (ActionResult actionResult18 in array17)
            {
                Role_Pack role_Pack2 = new Role_Pack();
                byte camppos17 = (byte)actionResult18["battlePosCamp"];
                role_Pack2.posId = GetPosId(camppos17, myCamp);
                role_Pack2.curHp = (int)actionResult18["HP"];
                role_Pack2.maxHp = (int)actionResult18["HPLimit"];
                role_Pack2.curMp = (int)actionResult18["MP"];
                role_Pack2.maxMp = (int)actionResult18["MPLimit"];
                role_Pack2.curEp = (int)actionResult18["EP"];
                role_Pack2.name = (string)actionResult18["RoleName"];
                ushort num5 = (byte)actionResult18["RoleGroupType"];
                _ = (string)actionResult18["ModelId"];
                role_Pack2.type = num5;
                SetModelId(num5, role_Pack2, actionResult18);
                uint num6 = (uint)(int)actionResult18["RoleId"];
                if (num5 == 1 && num6 != Global.GetInstance.Fairyland.RoleId)
                {
                    role_Pack2.type = 0;
                }
                action_Pack.roleList_aftAction.Add(role_Pack2);
            }
            battlePack_Round.actionList.Add(action_Pack);
        }
        // Buff effects applied after all actions of the round.
        battlePack_Round.buffEffectList_aftRound = new List<BuffEffect_Pack>();
        ActionResult[] array18 = (ActionResult[])actionResult["AfterRoundBuffList"];
        foreach (ActionResult actionResult19 in array18)
        {
            BuffEffect_Pack buffEffect_Pack5 = new BuffEffect_Pack();
            byte camppos18 = (byte)actionResult19["battlePosCamp"];
            buffEffect_Pack5.posId = GetPosId(camppos18, myCamp);
            buffEffect_Pack5.buffId = (short)actionResult19["buffId"];
            buffEffect_Pack5.effectType = (byte)actionResult19["effectType"];
            buffEffect_Pack5.effectValue = (int)actionResult19["buffValue"];
            buffEffect_Pack5.hp = (int)actionResult19["HP"];
            buffEffect_Pack5.mp = (int)actionResult19["MP"];
            buffEffect_Pack5.ep = (int)actionResult19["EP"];
            buffEffect_Pack5.buffChangeList = new List<BuffChange_Pack>();
            ActionResult[] array19 = (ActionResult[])actionResult19["AddDelBuffPreRoundList"];
            foreach (ActionResult actionResult20 in array19)
            {
                BuffChange_Pack buffChange_Pack7 = new BuffChange_Pack();
                byte camppos19 = (byte)actionResult20["battlePosCamp"];
                buffChange_Pack7.posId = GetPosId(camppos19, myCamp);
                buffChange_Pack7.isGet = (((byte)actionResult20["OptType"] == 1) ? true : false);
                buffChange_Pack7.buffId = (short)actionResult20["buffId"];
                buffEffect_Pack5.buffChangeList.Add(buffChange_Pack7);
            }
            battlePack_Round.buffEffectList_aftRound.Add(buffEffect_Pack5);
        }
        battlePack_Round.buffChangeList_aftRound = new List<BuffChange_Pack>();
        ActionResult[] array20 = (ActionResult[])actionResult["AddDelBuffAfterRoundList"];
        foreach (ActionResult actionResult21 in array20)
        {
            BuffChange_Pack buffChange_Pack8 = new BuffChange_Pack();
            byte camppos20 = (byte)actionResult21["battlePosCamp"];
            buffChange_Pack8.posId = GetPosId(camppos20, myCamp);
            buffChange_Pack8.isGet = (((byte)actionResult21["OptType"] == 1) ? true : false);
            buffChange_Pack8.buffId = (short)actionResult21["buffId"];
            battlePack_Round.buffChangeList_aftRound.Add(buffChange_Pack8);
        }
        battlePack_Round.roleList_aftRound = new List<Role_Pack>();
        ActionResult[] array21 = (ActionResult[])actionResult["AfterRoundBattleEntityList"];
        foreach (ActionResult actionResult22 in array21)
        {
            Role_Pack role_Pack3 = new Role_Pack();
            byte camppos21 = (byte)actionResult22["battlePosCamp"];
            role_Pack3.posId = GetPosId(camppos21, myCamp);
            role_Pack3.curHp = (int)actionResult22["HP"];
            role_Pack3.maxHp = (int)actionResult22["HPLimit"];
            role_Pack3.curMp = (int)actionResult22["MP"];
            role_Pack3.maxMp = (int)actionResult22["MPLimit"];
            role_Pack3.curEp = (int)actionResult22["EP"];
            role_Pack3.name = (string)actionResult22["RoleName"];
            ushort num7 = (byte)actionResult22["RoleGroupType"];
            _ = (string)actionResult22["ModelId"];
            role_Pack3.type = num7;
            SetModelId(num7, role_Pack3, actionResult22);
            uint num8 = (uint)(int)actionResult22["RoleId"];
            if (num7 == 1 && num8 != Global.GetInstance.Fairyland.RoleId)
            {
                role_Pack3.type = 0;
            }
            battlePack_Round.roleList_aftRound.Add(role_Pack3);
        }
        // Only skill gains and losses at the local player's position are kept.
        battlePack_Round.skillChangeList_aftRound = new List<SkillChange_Pack>();
        ActionResult[] array22 = (ActionResult[])actionResult["AfterRoundAddDelSkillList"];
        for (int num9 = 0; num9 < array22.Length; num9++)
        {
            if (GetPosId((byte)array22[num9]["battlePosCamp"], myCamp) == num)
            {
                SkillChange_Pack skillChange_Pack = new SkillChange_Pack();
                skillChange_Pack.isGet = (((byte)array22[num9]["OptSkillType"] == 1) ? true : false);
                skillChange_Pack.skillId = (int)array22[num9]["SkillID"];
                battlePack_Round.skillChangeList_aftRound.Add(skillChange_Pack);
            }
        }
        // In live mode, each consumed-prop entry at the local position, or six below it, updates
        // bag counts and refreshes the tool list before the round plays. While recording, the
        // round is appended instead, with the list created on first use.
        if (battleRem == null)
        {
            ActionResult[] array23 = (ActionResult[])actionResult["ConsumePropList"];
            foreach (ActionResult actionResult23 in array23)
            {
                ushort posId = GetPosId((byte)actionResult23["battlePosCamp"], myCamp);
                if (posId == num || posId == num - 6)
                {
                    Global.GetInstance.Fairyland.SetBagItemNum(actionResult23, "PropUUID", "", "FreePropNum", "LimitPropNum");
                    battle.UpdateToolList();
                }
            }
            battle.PlayRound(battlePack_Round);
        }
        else
        {
            if (battleRem.roundPackList == null)
            {
                battleRem.roundPackList = new List<BattlePack_Round>();
            }
            battleRem.roundPackList.Add(battlePack_Round);
        }
    }

    /// <summary>
    /// Splits camppos into a camp (high nibble) and a slot (low nibble). The viewer's camp keeps
    /// the slot, and the other camp gets slot + 12. For example, 0x23 gives 3 when myCamp is 2 and
    /// 15 when it is 1, which matches OnBattleStart after its flip.
    /// </summary>
    public static ushort GetPosId(byte camppos, byte myCamp)
    {
        byte b = (byte)((uint)(camppos >> 4) & 0xFu);
        byte b2 = (byte)(camppos & 0xF);
        if (b != myCamp)
        {
            return (ushort)(b2 + 12);
        }
        return b2;
    }

    /// <summary>
    /// Ignores its argument, shows a bilingual warning with speech, and schedules a forced quit.
    /// </summary>
    public static void OnBattleSlow(ActionResult actionResult)
    {
        GameBase.Msg("请勿使用任何第三方工具！", "Do not use any third-party tools!", isPlayTts: true);
        GameEnvironment.GetInstance.ForceQuitAfterDelay();
    }
}
