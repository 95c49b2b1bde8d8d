/*
 * Plays a battle on screen from server packets: PlayStart sets up the scene from the start packet,
 * and each round packet then goes through PlayRound into PlayRoundStart. PlayRoundStart applies
 * the round's role, speech, buff, action and skill lists one coroutine at a time, and
 * ShowSkillEffect spawns a skill's visuals and sounds. Rounds finish by ending the battle on a
 * winner or by handing control back to the player. Replay loads a recorded start packet and round
 * list first, and PlayStart then runs them through the same PlayRoundStart path. Shared fields
 * such as pack, uuid, curRound, playRoundData and roundDataList carry state between these
 * coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Battle : GameBase
{
    #region 禁止发言提示
    /// <summary>
    /// Picks the English or Chinese text from UseEnglish, writes it to the battle log in yellow and
    /// shows the same text as a message.
    /// </summary>
    private void LogForbidTips(string cn, string en)
    {
        if (UseEnglish)
        {
            Log = string.Format("<color=yellow>{0}</color>", en);
            Msg(en, null, true);
        }
        else
        {
            Log = string.Format("<color=yellow>{0}</color>", cn);
            Msg(cn, null, true);
        }
    }
    #endregion

    #region 移动角色
    /// <summary>
    /// Moves source toward dest at 20 units per second, holds for waitTime seconds, then moves it
    /// back to where it started. Each loop ends because MoveTowards lands exactly on its target.
    /// </summary>
    IEnumerator ProtecteAction(Transform source, Vector3 dest, float waitTime)
    {
        Vector3 sourcePosition = source.position;
        while (source.position != dest)
        {
            source.position = Vector3.MoveTowards(source.position, dest, 20 * Time.deltaTime);
            yield return null;
        }
        yield return new WaitForSeconds(waitTime);
        while (source.position != sourcePosition)
        {
            source.position = Vector3.MoveTowards(source.position, sourcePosition, 20 * Time.deltaTime);
            yield return null;
        }
    }
    #endregion

    #region 技能特效
    /// <summary>
    /// Chooses how to show one step (order) of a skill from its effect type: 0 sends projectiles, 1
    /// puts an effect on each target, and 2 or 3 puts one effect over a whole side.
    /// </summary>
    IEnumerator ShowSkillEffect(UInt16 sourcePos, Transform source, int skillId, List<ActionTarget_Pack> targetList, byte order)
    {
        byte effectType = SkillData.GetInstance.GetEffectType(skillId);
        if (effectType == 0)
        {
            bool isFinish = false;
            bool launched = false;
            // Type 0: the caster and entries flagged nonTarget get no projectile. An empty target
            // slot marks the step finished at once.
            for (UInt16 i = 0; i < targetList.Count; i++)
            {
                if (roles[targetList[i].posId].IsNull())
                    isFinish = true;
                else if (!targetList[i].nonTarget && targetList[i].posId != sourcePos)
                {
                    launched = true;
                    Transform destRole = roles[targetList[i].posId].Role3D;
                    Vector3 dest = destRole.position;
                    GameEnvironment.GetInstance.LoadAsset<GameObject>("Skill", SkillData.GetInstance.GetEffect(skillId, order), (obj) =>
                    {
                        GameObject effectObj = Instantiate(obj, source.position, source.rotation) as GameObject;
                        var sound = SkillData.GetInstance.GetSkillSound(skillId, order);
                        // A sound name of "0" or an empty string means the skill has no sound.
                        if (!sound.Equals("0") && !sound.Equals(""))
                            AudioManager.PlayAudio(string.Format("Sound/Skill/{0}", sound), false, effectObj.transform, 0);
                        // The projectile flies to the target's position as read at launch. On
                        // arrival it is destroyed, the "_hit" variant of the sound plays on the
                        // target, and the step is marked finished.
                        AnimationMethod.GetInstance.Move(effectObj.transform, dest, 20, new UnityAction(delegate ()
                        {
                            Destroy(effectObj);
                            if (!sound.Equals("0") && !sound.Equals(""))
                                AudioManager.PlayAudio(string.Format("Sound/Skill/{0}_hit", SkillData.GetInstance.GetSkillSound(skillId, order)), false, destRole, 0);
                            isFinish = true;
                        }));
                    });
                }
            }
            // Once a projectile is launched, waits until one has hit or a listed target slot is
            // empty. It does not wait for every projectile, so the next action can start while
            // others are still flying.
            while (!isFinish && launched)
                yield return null;
        }
        else if (effectType == 1)
        {
            // Type 1: playedSound keeps the sound to one play per step unless IsMultiTargetSound
            // is set, in which case it plays on each target.
            bool playedSound = false;
            for (UInt16 i = 0; i < targetList.Count; i++)
            {
                if (roles[targetList[i].posId].IsNotNull() && !targetList[i].nonTarget)
                {
                    Transform destRole = roles[targetList[i].posId].Role3D;
                    Vector3 dest = destRole.position;
                    string effect = SkillData.GetInstance.GetEffect(skillId, order);
                    string sound = SkillData.GetInstance.GetSkillSound(skillId, order);
                    // An effect name of "0" means no prefab, so only the sound is played, at the
                    // target.
                    if (effect.Equals("0"))
                    {
                        if (!playedSound || Global.GetInstance.Fairyland.IsMultiTargetSound)
                        {
                            playedSound = true;
                            if (!sound.Equals("0") && !sound.Equals(""))
                                AudioManager.PlayAudio(string.Format("Sound/Skill/{0}", sound), false, destRole, 0);
                        }
                    }
                    else
                    {
                        GameEnvironment.GetInstance.LoadAsset<GameObject>("Skill", effect, (obj) =>
                        {
                            GameObject effectObj = Instantiate(obj, dest, Quaternion.identity) as GameObject;
                            if (!playedSound || Global.GetInstance.Fairyland.IsMultiTargetSound)
                            {
                                playedSound = true;
                                if (!sound.Equals("0") && !sound.Equals(""))
                                    AudioManager.PlayAudio(string.Format("Sound/Skill/{0}", sound), false, effectObj.transform, 0);
                            }
                            // The effect time from SkillData is in tenths of a second. For
                            // example, "15" destroys the effect after 1.5 seconds.
                            Destroy(effectObj, float.Parse(SkillData.GetInstance.GetEffectTime(skillId, order)) * 0.1f);
                        });
                    }
                }
            }
        }
        else if (effectType == 2 || effectType == 3)
        {
            // Type 2/3 reads only the first target to pick the side. The list must therefore hold
            // at least one entry, or indexing [0] throws.
            Vector3 dest = Vector3.zero;
            // A first posId above 11 centres the effect on Pos15 moved 1 unit along z. Any other
            // posId centres it on Pos9 moved 2 units along z.
            if (targetList[0].posId > 11)
                dest = rolePos.Find("Pos15").position + new Vector3(0, 0, 1.0f);
            else
                dest = rolePos.Find("Pos9").position + new Vector3(0, 0, 2.0f);
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Skill", SkillData.GetInstance.GetEffect(skillId, order), (obj) =>
            {
                GameObject effectObj = Instantiate(obj, dest, Quaternion.identity) as GameObject;
                var sound = SkillData.GetInstance.GetSkillSound(skillId, order);
                if (!sound.Equals("0") && !sound.Equals(""))
                {
                    bool isPlayed = false;
                    // With multi-target sound, the sound plays at each live target's position. If
                    // no target qualifies, it falls back to a single play on the effect object.
                    if (Global.GetInstance.Fairyland.IsMultiTargetSound)
                    {
                        for (UInt16 i = 0; i < targetList.Count; i++)
                        {
                            if (roles[targetList[i].posId].IsNotNull() && !targetList[i].nonTarget)
                            {
                                Transform destRole = roles[targetList[i].posId].Role3D;
                                AudioManager.PlayAudio(string.Format("Sound/Skill/{0}", sound), false, destRole.transform.position, 0);
                                isPlayed = true;
                            }
                        }
                    }
                    if (!isPlayed)
                    {
                        AudioManager.PlayAudio(string.Format("Sound/Skill/{0}", sound), false, effectObj.transform, 0);
                    }
                }
                Destroy(effectObj, float.Parse(SkillData.GetInstance.GetEffectTime(skillId, order)) * 0.1f);
            });
        }
    }
    #endregion

    #region 更新对话目标列表
    /// <summary>
    /// Shows each speech entry as a message, a log line and a chat entry. A null or empty list ends
    /// the coroutine at once.
    /// </summary>
    IEnumerator UpdateSayList(List<Say_Pack> sayList)
    {
        if (sayList.IsNull() || sayList.Count == 0)
            yield break;
        for (byte i = 0; i < sayList.Count; i++)
        {
            Say_Pack sayPack = sayList[i];
            // Entries with bit 0x80 of activeTime set are shown only when posId is this client's
            // own position. They go to system chat as the raw text.
            if ((sayPack.activeTime & 0x80) == 0x80)
            {
                if (sayPack.posId == myPos)
                {
                    Msg(sayPack.sayStr, null, true);

                    Log = sayPack.sayStr;

                    ChatInfo ci = new ChatInfo();
                    ci.senderName = roles[sayPack.posId].Name;
                    ci.msg = sayPack.sayStr;
                    ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
                    // The chat timestamp is UTC moved forward eight hours.
                    ci.dateTime = DateTime.UtcNow.AddHours(8);
                    if (chatJyLayer != null && !string.IsNullOrEmpty(ci.msg))
                        chatJyLayer.AddSystemChat(ci);
                }
            }
            else
            {
                // Other entries need a live role in that slot. They are formatted with language
                // entry 747 and added to team chat.
                FightRole role = roles[sayPack.posId];
                if (role.IsNotNull())
                {
                    var text = string.Format(LanguageData.GetInstance.GetDes(747), GetRoleNameColor(sayPack.posId), roles[sayPack.posId].Name, sayPack.sayStr, GetTtsPos(sayPack.posId));
                    Msg(text, null, role.Type <= 1);
                    Log = text;

                    ChatInfo ci = new ChatInfo();
                    ci.senderName = roles[sayPack.posId].Name;
                    ci.msg = sayPack.sayStr;
                    ChatJyLayer chatJyLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChatJyLayer>("ChatJy");
                    ci.dateTime = DateTime.UtcNow.AddHours(8);
                    if (chatJyLayer != null)
                        chatJyLayer.AddTeamChat(ci);
                }
            }
        }
    }
    #endregion

    #region 播放战斗开始
    /// <summary>
    /// Sets up the battle from pack and needs Replay, or a prior assignment of pack, to have run
    /// first. A null pack only shows a failure message.
    /// </summary>
    IEnumerator PlayStart()
    {
        //开始战斗
        if (pack == null)
        {
            Msg("获取战斗数据失败", "Failed to get battle data", true);
            yield break;
        }
        uuid = pack.battleUuid;
        CurRound = (pack as BattlePack_Start).roundNum;
        isPvp = pack.isPvp;
        StartHeartBeatCoroutine();
        SetEnviroment(pack.environment);
        #region 布置战斗场景
        yield return StartCoroutine(UpdateRoleList(pack.roleList));
        // A non-empty uuid means this client takes part. Replay clears battleUuid, so replays and
        // spectating take the else branch, which shows only the quit-watching button.
        if (!string.IsNullOrEmpty(uuid))
        {
            // Skills are sorted by id before being added. Group 11 skills go to
            // myRoleEquipSkillList, and ids 100101–100104 are skipped when IsInTeam() is false.
            pack.myRoleSkillList.Sort(delegate (Skill x, Skill y) { return x.id.CompareTo(y.id); });
            for (UInt16 i = 0; i < pack.myRoleSkillList.Count; i++)
            {
                Skill skill = pack.myRoleSkillList[i];
                if (SkillData.GetInstance.GetGroup(skill.id) == 11)
                    myRoleEquipSkillList.Add(skill);
                else
                    if (skill.id >= 100101 && skill.id <= 100104 && IsInTeam() == false)
                        continue;
                else
                    AddSkill(skill);
            }
            usePropTimes = (pack as BattlePack_Start).usePropTimes;
            calledPetList.AddRange(pack.summonedPetList);
            transform.Find("Handle").gameObject.SetActive(true);
            autoBtn.gameObject.SetActive(true);
        }
        else
        {
            quitLookBtn.gameObject.SetActive(true);
        }
        #endregion
        // PlayRoundStart waits while LoadLayer is active, so hiding it here is what lets round
        // playback begin.
        GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.SetActive(false);
        GameEnvironment.GetInstance.transform.Find("LoadLayer/Slider").GetComponent<Slider>().value = 0;
        if (!string.IsNullOrEmpty(uuid))
            StartTimeCalc();
        // A replay starts playing its stored rounds only once the scene is ready.
        if (isReplay > 0)
            StartCoroutine(PlayReplay());
    }
    #endregion

    #region 心跳包
    private void StartHeartBeatCoroutine()
    {
    }

    /// <summary>
    /// Sends BattleEnc.BattleHeartBeat every 3 seconds until the coroutine is stopped.
    /// </summary>
    IEnumerator SendHeartBeat()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);
            BattleEnc.BattleHeartBeat();
        }
    }

    /// <summary>
    /// Clearing the stored handle makes a second call do nothing.
    /// </summary>
    private void StopHeartBeatCoroutine()
    {
        if (sendHeartBeatCoroutine != null)
        {
            StopCoroutine(sendHeartBeatCoroutine);
            sendHeartBeatCoroutine = null;
        }
    }
    #endregion
    #region 重放战斗
    /// <summary>
    /// Only stores the recorded data. PlayStart reads it afterwards, and when isReplay is above 0
    /// it starts PlayReplay.
    /// </summary>
    public void Replay(BattlePack_Start packStart, List<BattlePack_Round> packRoundList, byte isReplay)
    {
        packStart.battleUuid = null;
        this.isReplay = isReplay;
        pack = packStart;
        roundDataList = packRoundList;
    }

    /// <summary>
    /// Plays the stored rounds in order, each fully and followed by a 2-second pause. It then quits
    /// the battle and runs every callback in callbackList.
    /// </summary>
    IEnumerator PlayReplay()
    {
        foreach (BattlePack_Round pack in roundDataList)
        {
            yield return StartCoroutine(PlayRoundStart(pack));
            yield return new WaitForSeconds(2.0f);
        }
        GameEnvironment.GetInstance.QuitBattle(delegate ()
        {
            if (callbackList != null)
                foreach (Action item in callbackList)
                {
                    item();
                }
        });
    }
    #endregion
    #region 播放战斗
    /// <summary>
    /// Rounds received live are kept in roundDataList so the finished battle can be recorded. A
    /// round starts only if curRound has reached it. Otherwise playRoundData holds it until the
    /// current round ends.
    /// </summary>
    public void PlayRound(BattlePack_Round pack)
    {
        if (isReplay == 0)
            roundDataList.Add(pack);
        playRoundData = pack;
        if (curRound >= pack.round)
            StartCoroutine(PlayRoundStart(pack));
    }
    /// <summary>
    /// Plays one round. For example, if round 4 arrives while round 3 is still playing, curRound is
    /// 3 and PlayRound defers it. Round 3 then ends in the branch where 4 &gt; 3, which sets
    /// CurRound to 4 and starts round 4.
    /// </summary>
    IEnumerator PlayRoundStart(BattlePack_Round pack)
    {
        if (pack.winner == 0)
            StartHeartBeatCoroutine();
        if (!string.IsNullOrEmpty(uuid))
        {
            // For a participant, a positive time calls OnAuto before the action menu is reset.
            if (time > 0)
                OnAuto();
            JumpToLayer(actionMenuId, -1);
        }
        while (GameEnvironment.GetInstance.transform.Find("LoadLayer").gameObject.activeSelf)
        {
            yield return null;
        }
        Log = UseEnglish ? string.Format("<color=#55ffff>Round {0}:</color>", pack.round) : string.Format("<color=#55ffff>第{0}回合：</color>", pack.round);
        transform.Find("TimeBg").gameObject.SetActive(false);
        // The lists are applied strictly in order, each awaited to completion. This keeps
        // pre-round state, actions and after-round state from overlapping on screen.
        yield return StartCoroutine(UpdateRoleList(pack.roleList_preRound));
        yield return StartCoroutine(UpdateSayList(pack.sayList_preRound));
        yield return StartCoroutine(UpdateBuffChangeList(pack.buffChangeList_preRound, ushort.MaxValue));
        yield return StartCoroutine(UpdateBuffEffectList(pack.buffEffectList_preRound));
        yield return StartCoroutine(UpdateActionList(pack.actionList));
        yield return StartCoroutine(UpdateBuffEffectList(pack.buffEffectList_aftRound));
        yield return StartCoroutine(UpdateRoleList(pack.roleList_aftRound));
        yield return StartCoroutine(UpdateSayList(pack.sayList_aftRound));
        yield return StartCoroutine(UpdateBuffChangeList(pack.buffChangeList_aftRound, ushort.MaxValue));
        yield return StartCoroutine(UpdateSkillChangeList(pack.skillChangeList_aftRound));
        if (pack.winner == 1)
        {
            Log = UseEnglish ? "<color=#00ff00>Victory in battle!</color>" : "<color=#00ff00>战斗胜利！</color>";
            AudioManager.PlayAudio("Sound/Battle/win", false, null, 0);
            // Every mode except isReplay 1 saves the result log, start packet and round list
            // through AddBattleRem.
            if (isReplay != 1)
                Global.GetInstance.Fairyland.AddBattleRem(Log, this.pack, roundDataList);
            yield return new WaitForSeconds(1f);
            GameEnvironment.GetInstance.QuitBattle(delegate ()
            {
                if (callbackList != null)
                    foreach (Action item in callbackList)
                    {
                        item();
                    }
            });
        }
        else if (pack.winner == 2)
        {
            Log = UseEnglish ? "<color=red>Failed in battle!</color>" : "<color=red>战斗失败！</color>";
            AudioManager.PlayAudio("Sound/Battle/defeat", false, null, 0);
            if (isReplay != 1)
                Global.GetInstance.Fairyland.AddBattleRem(Log, this.pack, roundDataList);
            yield return new WaitForSeconds(1f);
            GameEnvironment.GetInstance.QuitBattle(delegate ()
            {
                if (callbackList != null)
                    foreach (Action item in callbackList)
                    {
                        item();
                    }
                // After a non-PvP defeat at RoleLv 40 or below, the BattleLose scene is loaded
                // once the callbacks have run.
                if (isPvp == false && Global.GetInstance.Fairyland.RoleLv <= 40)
                {
                    GameEnvironment.GetInstance.LoadScene("BattleLose");
                }
            });
        }
        else if (isReplay == 0 && playRoundData.round > curRound)
        {
            CurRound = playRoundData.round;
            StartCoroutine(PlayRoundStart(playRoundData));
        }
        else
        {
            // With no newer round waiting, the counter moves past the round just played. A
            // participant gets the handle menu and timer back after a 1-second pause.
            CurRound = (Int16)(pack.round + 1);
            if (!string.IsNullOrEmpty(uuid))
            {
                yield return new WaitForSeconds(1f);
                transform.Find("Handle").gameObject.SetActive(true);
                JumpToLayer(roleHandleMenuId, -1);
                StartTimeCalc();
            }
        }
    }
    #endregion

    /// <summary>
    /// Steps RoleAutoListIndex through 0..Count inclusive, where 0 means off. With 3 plans the
    /// index runs 1, 2, 3, 0, 1 on successive calls.
    /// </summary>
    private void SwitchSkillPlan()
    {
        Global.GetInstance.Fairyland.RoleAutoListIndex++;
        if (Global.GetInstance.Fairyland.RoleAutoListIndex > Global.GetInstance.Fairyland.RoleAutoSkillIdList.Count)
        {
            Global.GetInstance.Fairyland.RoleAutoListIndex = 0;
        }
        if (Global.GetInstance.Fairyland.RoleAutoListIndex != 0)
        {
            Msg("技能方案切换至方案" + Global.GetInstance.Fairyland.RoleAutoListIndex, "Switched the skill plan to Plan " + Global.GetInstance.Fairyland.RoleAutoListIndex, true);
        }
        else
        {
            Msg("技能方案已关闭", "The skill plan has been disabled", true);
        }
    }
}
