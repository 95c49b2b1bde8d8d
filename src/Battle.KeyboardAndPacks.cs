/*
 * Maps keyboard shortcuts during a battle to voice-chat channels, battle command buttons, spoken
 * status readouts and setting toggles. It also supplies gesture callbacks that either fill in a
 * spoken label or trigger an action, depending on the callback's UpdateType. Below the partial
 * class are protobuf-net packet classes for battle start and for each round, with nested role,
 * buff, action, target and floating-text packs. Only fields tagged with ProtoMember go over the
 * wire. Untagged fields keep their initializer or default value after deserialization. A round
 * pack holds lists grouped by phase: before the round, the actions (each with its own before and
 * after lists), and after the round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ProtoBuf;

//战斗类
public partial class Battle : GameBase{
    /// <summary>
    /// Calls the base handler first, then acts only on a frame where some key went down. Held
    /// modifiers are checked before the letter keys, and the branches form one else-if chain. So
    /// while Alt or Ctrl is held, D, B, A, W, E, R, C, V and T do nothing, and at most one shortcut
    /// runs per frame. Early returns skip the rest of the method.
    /// </summary>
    public override void KeyBoardEvent()
    {
        base.KeyBoardEvent();
        // Input.anyKeyDown is true only on the frame a key is first pressed, so holding a key does
        // not repeat the shortcut.
        if(Input.anyKeyDown)
        {
            //human聊天
            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                if (Input.GetKeyDown(KeyCode.F2))
                {
                    // Alt+F2 starts recording and stores the world channel as the int value of the
                    // GME channel enum, then sets isRecordVoice.
                    GameEnvironment.GetInstance.StartRecordVoice();
                    Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_WORLD;
                    isRecordVoice = true;
                }
            }    
            //同志和队伍聊天
            else if(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                //帮派聊天
                if (Input.GetKeyDown(KeyCode.F2))
                {
                    // Only a null factionName counts as having no gang. In that case a message is
                    // shown, isRecordVoice is cleared and recording never starts. An empty string
                    // would pass this check.
                    if (Global.GetInstance.Fairyland.factionName == null)
                    {
                        GameBase.Msg("你没有帮派", "You don’t belong to any gang.", true);
                        isRecordVoice = false;
                        return;
                    }

                    GameEnvironment.GetInstance.StartRecordVoice();
                    Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_GUILD;
                    isRecordVoice = true;
                }
                //附近频道开关
                else if (Input.GetKeyDown(KeyCode.F3))
                {
                    // Ctrl+F3 and Ctrl+F4 play the switch sound and invert their flag, so each
                    // press flips the setting.
                    AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null, null, false);
                    Global.GetInstance.Fairyland.IsJoinTeamVoice = !Global.GetInstance.Fairyland.IsJoinTeamVoice;
                }
                //麦克风开关
                else if (Input.GetKeyDown(KeyCode.F4))
                {
                    AudioManager.PlayAudio("Sound/System/switch", false, null, 0, null, null, false);
                    Global.GetInstance.Fairyland.IsOpenTeamVoiceMic = !Global.GetInstance.Fairyland.IsOpenTeamVoiceMic;
                }
                //切换自动手动
                else if (Input.GetKeyDown(KeyCode.DownArrow) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift) && (autoBtn.gameObject.activeInHierarchy || unAutoBtn.gameObject.activeInHierarchy))
                {
                    OnAuto();
                }
            }
            //防御
            else if (Input.GetKeyDown(KeyCode.D))
            {
                // Role buttons are checked before pet buttons, so the visible panel decides who
                // acts. The player's defence waits for the confirmation dialog, and the lambda
                // runs OnDefence only when it is confirmed. Pet defence runs at once.
                if (defenceBtn.gameObject.activeInHierarchy)
                {
                    GameBase.CreateMakeSure("你确定要执行防御吗？", () => { OnDefence(); }, null, "Are you sure you want to proceed with the defense measures?");
                }
                else if (petDefenceBtn.gameObject.activeInHierarchy)
                {
                    OnPetDefence();
                }
            }
            //保护
            else if (Input.GetKeyDown(KeyCode.B))
            {
                if (protectBtn.gameObject.activeInHierarchy)
                {
                    OnProtect();
                }
                else if (petProtectBtn.gameObject.activeInHierarchy)
                {
                    OnPetProtect();
                }
            }
            //攻击
            else if (Input.GetKeyDown(KeyCode.A))
            {
                // A opens the skill list. If the list is active and non-empty right after OnSkill,
                // it clicks ScrollItem0, the first entry, by invoking that button's onClick
                // listeners.
                if (skillBtn.gameObject.activeInHierarchy)
                {
                    OnSkill();
                    if (myRoleSkillListWarpContent.gameObject.activeInHierarchy && myRoleSkillListWarpContent.Count > 0)
                    {
                        myRoleSkillListWarpContent.transform.Find("Content/ScrollItem0").GetComponent<Button>().onClick.Invoke();
                    }
                }
                else if (petAttackBtn.gameObject.activeInHierarchy)
                {
                    OnPetAttack();
                }
            }
            //技能
            else if (Input.GetKeyDown(KeyCode.W))
            {
                // W opens the skill list the same way as A but does not pick an entry.
                if (skillBtn.gameObject.activeInHierarchy)
                {
                    OnSkill();
                }
                else if (petSkillBtn.gameObject.activeInHierarchy)
                {
                    OnPetSkill();
                }
            }
            //道具
            else if (Input.GetKeyDown(KeyCode.E))
            {
                if (toolBtn.gameObject.activeInHierarchy)
                {
                    OnTool();
                }
                else if (petToolBtn.gameObject.activeInHierarchy)
                {
                    OnPetTool();
                }
            }
            //朗读伤害开关
            else if(Input.GetKeyDown(KeyCode.R))
            {
                // Each press flips damage reading. The in-game flag and
                // GamePrefs.isBattleDamageTts are always set together, and a message announces the
                // new state.
                if(Global.GetInstance.Fairyland.IsBattleDamage)
                {
                    Global.GetInstance.Fairyland.IsBattleDamage=false;
                    GamePrefs.isBattleDamageTts=false;
                    GameBase.Msg("自动朗读伤害已关闭", "Automatic reading-out of damage values has been disabled.", true);
                }
                else
                {
                    Global.GetInstance.Fairyland.IsBattleDamage=true;
                    GamePrefs.isBattleDamageTts=true;
                    GameBase.Msg("自动朗读伤害已开启", "Automatic reading-out of damage values has been enabled.", true);
                }
            }
            //队伍聊天
            else if (Input.GetKeyDown(KeyCode.F2))
            {
                // F2 with no modifier uses the team channel. When not in a team it shows a
                // message, clears isRecordVoice and returns without recording.
                if (!Global.GetInstance.Fairyland.IsInTeam)
                {
                    GameBase.Msg("你不在队伍中", "You are not part of the team.", true);
                    isRecordVoice = false;
                    return;
                }

                GameEnvironment.GetInstance.StartRecordVoice();
                Global.GetInstance.Fairyland.CurVoiceChannel = (int)GME.TxGMEChannelList.TGCL_TEAM;
                isRecordVoice = true;
            }
            //播报血气真气斗气
            else if (Input.GetKeyDown(KeyCode.C))
            {
                // Speaks the player's HP, MP and EP, followed by the text from ReadAllBuff. If
                // roles[myPos] is null, the interpolated null adds nothing. Example: HP 120, MP
                // 40, EP 10 reads "HP: 120, MP: 40, EP: 10" plus any buff text.
                PlatformAdaptManage.GetInstance.PlayTextSound($"血气{curRoleHp}真气{curRoleMp}斗气{curRoleEp}{(roles[myPos]!=null ? roles[myPos].ReadAllBuff() : null)}", $"HP: {curRoleHp}, MP: {curRoleMp}, EP: {curRoleEp}{(roles[myPos]!=null ? roles[myPos].ReadAllBuff() : null)}");
            }
            //播报宠物血气真气
            else if (Input.GetKeyDown(KeyCode.V))
            {
                // With no pet on the field this speaks a notice and returns. Otherwise the pet's
                // entry is taken six slots below myPos; for example, myPos 8 reads roles[2] for
                // its buffs.
                if (curPet==null)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("宠物未上场", "The pet has not taken to the battle yet.");
                    return;
                }
                PlatformAdaptManage.GetInstance.PlayTextSound($"宠物血气{curPetHp}真气{curPetMp}{(roles[myPos-6] != null ? roles[myPos - 6].ReadAllBuff() : null)}", $"Pet HP: {curPetHp}, MP: {curPetMp}{(roles[myPos - 6] != null ? roles[myPos - 6].ReadAllBuff() : null)}");
            }
            //切换技能方案
            else if (Input.GetKeyDown(KeyCode.T))
            {
                SwitchSkillPlan();
            }
        }
    }

    #region 运行变量
    /// <summary>
    /// One cached one-second WaitForSeconds, static and so shared by every Battle instance, which
    /// can be yielded repeatedly instead of creating a new one each time.
    /// </summary>
    private static WaitForSeconds Delay = new WaitForSeconds(1f);
    /// <summary>
    /// Gesture callback for the item button. A SoundText update writes the label with the remaining
    /// use count into cb. A function update invokes toolBtn's onClick listeners, the same as a tap.
    /// cb is passed by ref so the SoundString assignment reaches the caller. Other update types do
    /// nothing.
    /// </summary>
    private void boz(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=UseEnglish ? "Item button, usable times " + usePropTimes.ToString() : "道具按钮，可使用" + usePropTimes.ToString();
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            toolBtn.onClick.Invoke();
        }
    }
    
    /// <summary>
    /// Only answers SoundText updates, so a function gesture on this element does nothing. Example:
    /// curRound 3 gives "Round 3" or "第3回合".
    /// </summary>
    private void bpa(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=UseEnglish ? "Round " + curRound.ToString() : "第" + curRound.ToString() + "回合";
        }
    }
    
    /// <summary>
    /// Reads the Env1 label's current text on each call, so the spoken text always matches the
    /// screen. A function update opens detail panel 1.
    /// </summary>
    private void bpb(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=transform.Find("EnvBg/Env1").GetComponent<Text>().text;
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(1);
        }
    }
    
    /// <summary>
    /// An empty Env2 label is replaced by a fixed phrase so the gesture never speaks an empty
    /// string. A function update opens detail panel 2.
    /// </summary>
    private void bpc(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            string _env2 = transform.Find("EnvBg/Env2").GetComponent<Text>().text;
            if(_env2.Length==0)
            {
                cb.SoundString=UseEnglish ? "No environment 2 effect" : "无环境2效果";
            }
            else
            {
                cb.SoundString=_env2;
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(2);
        }
    }
    
    /// <summary>
    /// Same pattern as bpc for the Env3 label, with its own empty-text phrase, and opens detail
    /// panel 3.
    /// </summary>
    private void bpd(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            string _env3 = transform.Find("EnvBg/Env3").GetComponent<Text>().text;
            if(_env3.Length==0)
            {
                cb.SoundString=UseEnglish ? "No complex environment effect" : "无组合环境效果";
            }
            else
            {
                cb.SoundString=_env3;
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(3);
        }
    }
    
    /// <summary>
    /// Spectating takes priority: while quitLookBtn is visible, both the label and the action refer
    /// to leaving spectator mode. Otherwise the label says "Manual operation" when unAutoBtn is
    /// visible and "Automatic operation" when it is not, and the action calls OnAuto.
    /// </summary>
    private void bpe(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            if(quitLookBtn.gameObject.activeInHierarchy)
            {
                cb.SoundString=UseEnglish ? "Exit the spectator" : "退出观战";
            }
            else if(unAutoBtn.gameObject.activeInHierarchy)
            {
                cb.SoundString=UseEnglish ? "Manual operation" : "手动操作";
            }
            else
            {
                cb.SoundString=UseEnglish ? "Automatic operation" : "自动操作";
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            if(quitLookBtn.gameObject.activeInHierarchy)
            {
                OnQuitLook();
            }
            else
            {
                OnAuto();
            }
        }
    }
    
    /// <summary>
    /// Pet version of boz. It speaks the same usePropTimes count as the player's item button and
    /// invokes petToolBtn's listeners.
    /// </summary>
    private void bpf(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=UseEnglish ? "Pet Item button, usable times " + usePropTimes.ToString() : "宠物道具按钮，可使用" + usePropTimes.ToString();
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            petToolBtn.onClick.Invoke();
        }
    }
    
    /// <summary>
    /// Same logic as bpe, label and action alike.
    /// </summary>
    private void bpg(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            if(quitLookBtn.gameObject.activeInHierarchy)
            {
                cb.SoundString=UseEnglish ? "Exit the spectator" : "退出观战";
            }
            else if(unAutoBtn.gameObject.activeInHierarchy)
            {
                cb.SoundString=UseEnglish ? "Manual operation" : "手动操作";
            }
            else
            {
                cb.SoundString=UseEnglish ? "Automatic operation" : "自动操作";
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            if(quitLookBtn.gameObject.activeInHierarchy)
            {
                OnQuitLook();
            }
            else
            {
                OnAuto();
            }
        }
    }
    
    /// <summary>
    /// Speaks the RoundNum label's text rather than formatting curRound as bpa does.
    /// </summary>
    private void bph(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=transform.Find("RoundNumBg/RoundNum").GetComponent<Text>().text;
        }
    }
    
    /// <summary>
    /// Same logic as bpb: Env1 text, and detail panel 1.
    /// </summary>
    private void bpi(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=transform.Find("EnvBg/Env1").GetComponent<Text>().text;
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(1);
        }
    }
    
    /// <summary>
    /// Same logic as bpc: Env2 text with the empty fallback, and detail panel 2.
    /// </summary>
    private void bpj(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            string _env2 = transform.Find("EnvBg/Env2").GetComponent<Text>().text;
            if(_env2.Length==0)
            {
                cb.SoundString=UseEnglish ? "No environment 2 effect" : "无环境2效果";
            }
            else
            {
                cb.SoundString=_env2;
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(2);
        }
    }
    
    /// <summary>
    /// Same logic as bpd: Env3 text with the empty fallback, and detail panel 3.
    /// </summary>
    private void bpk(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            string _env3 = transform.Find("EnvBg/Env3").GetComponent<Text>().text;
            if(_env3.Length==0)
            {
                cb.SoundString=UseEnglish ? "No complex environment effect" : "无组合环境效果";
            }
            else
            {
                cb.SoundString=_env3;
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(3);
        }
    }
    
    /// <summary>
    /// Same logic as bpb.
    /// </summary>
    private void bpl(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            cb.SoundString=transform.Find("EnvBg/Env1").GetComponent<Text>().text;
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(1);
        }
    }
    
    /// <summary>
    /// Same logic as bpc.
    /// </summary>
    private void bpm(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            string _env2 = transform.Find("EnvBg/Env2").GetComponent<Text>().text;
            if(_env2.Length==0)
            {
                cb.SoundString=UseEnglish ? "No environment 2 effect" : "无环境2效果";
            }
            else
            {
                cb.SoundString=_env2;
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(2);
        }
    }
    
    /// <summary>
    /// Same logic as bpd.
    /// </summary>
    private void bpn(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            string _env3 = transform.Find("EnvBg/Env3").GetComponent<Text>().text;
            if(_env3.Length==0)
            {
                cb.SoundString=UseEnglish ? "No complex environment effect" : "无组合环境效果";
            }
            else
            {
                cb.SoundString=_env3;
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            ShowEnviromentDetail(3);
        }
    }
    
    /// <summary>
    /// Same logic as bpe.
    /// </summary>
    private void bpo(ref GesturesCb cb)
    {
        if(cb.UpdateType==ActionCallBackUpdate.Update_cb_SoundText)
        {
            if(quitLookBtn.gameObject.activeInHierarchy)
            {
                cb.SoundString=UseEnglish ? "Exit the spectator" : "退出观战";
            }
            else if(unAutoBtn.gameObject.activeInHierarchy)
            {
                cb.SoundString=UseEnglish ? "Manual operation" : "手动操作";
            }
            else
            {
                cb.SoundString=UseEnglish ? "Automatic operation" : "自动操作";
            }
        }
        else if(cb.UpdateType==ActionCallBackUpdate.Update_cb_function)
        {
            if(quitLookBtn.gameObject.activeInHierarchy)
            {
                OnQuitLook();
            }
            else
            {
                OnAuto();
            }
        }
    }
    #endregion
}
//战斗开始包
[ProtoContract()]
public class BattlePack_Start
{
    /// <summary>
    /// In BattlePack_Start only tags 1 to 4 are serialized. myRoleSkillList, usePropTimes,
    /// summonedPetList, isHideBtn, myCamp, myPos and isPvp are not part of the wire contract, so
    /// after deserialization they keep their defaults: myCamp is 1 and the others are zero, false
    /// or null.
    /// </summary>
    [ProtoMember(1)]
    public string battleUuid;//战斗唯一标识
    [ProtoMember(2)]
    public short roundNum;//一共有多少回合
    [ProtoMember(3)]
    public List<Role_Pack> roleList;//角色包列表
    public List<Skill> myRoleSkillList;//我的角色技能列表
    public byte usePropTimes;//可使用道具的次数
    public List<string> summonedPetList;//宠物包列表，为了给列表滚动框传值方便
    public byte isHideBtn;//隐藏按钮，0表示正常，1表示隐藏技能，道具按钮，2表示隐藏所有按钮
    public byte myCamp=1;//己方阵营
    public ushort myPos;//己方位置，由于可邀请，以位置作为标识识别己方
    public bool isPvp;//是否是争锋
    /// <summary>
    /// environment is declared after untagged fields but still uses tag 4. Tag numbers, not field
    /// order, define the wire format, so changing a tag breaks compatibility with the sender.
    /// </summary>
    [ProtoMember(4)]
    public int environment;//环境
}
//回合结束包
[ProtoContract()]
public class BattlePack_Round
{
    /// <summary>
    /// In BattlePack_Round, tags 1 to 9 carry the round number, the winner, the pre-round role/buff
    /// lists, the actions and the after-round lists. The say lists and skillChangeList_aftRound
    /// have no tag and arrive null.
    /// </summary>
    [ProtoMember(1)]
    public short round;//第x回合
    [ProtoMember(2)]
    public byte winner;//这场战斗的胜利方，0表示未知，1表示甲方胜利，2表示乙方胜利，该值服务端判断时取非，大于0有效
    [ProtoMember(3)]
    public List<Role_Pack> roleList_preRound;//角色包列表（回合开始时发送）
    public List<Say_Pack> sayList_preRound;//文字浮现包列表（回合开始时发送）
    [ProtoMember(4)]
    public List<BuffChange_Pack> buffChangeList_preRound;//buff状态改变包列表，角色回合结束移除已过期buff，一些角色被动可能会在回合开始给自己添加精神力，其他角色行动前给其添加枯萎
    [ProtoMember(5)]
    public List<BuffEffect_Pack> buffEffectList_preRound;//buff效果包列表
    [ProtoMember(6)]
    public List<Action_Pack> actionList;//行动包列表 
    [ProtoMember(7)]
    public List<BuffEffect_Pack> buffEffectList_aftRound;//回合结束buff效果包列表
    [ProtoMember(8)]
    public List<Role_Pack> roleList_aftRound;//角色包列表（回合结束时发送）
    [ProtoMember(9)]
    public List<BuffChange_Pack> buffChangeList_aftRound;//buff状态改变包列表（回合结束时发送）
    public List<SkillChange_Pack> skillChangeList_aftRound;//技能改变包列表（回合结束时发送）
    public List<Say_Pack> sayList_aftRound;//文字浮现包列表（回合结束时发送）

    /// <summary>
    /// Sets only round and winner; every list stays null until it is assigned.
    /// </summary>
    public BattlePack_Round(short round, byte winner)
    {
        this.round = round;
        this.winner = winner;
    }

    /// <summary>
    /// protobuf-net creates the instance through this parameterless constructor before filling the
    /// tagged fields.
    /// </summary>
    public BattlePack_Round()
    {

    }
}
//角色包
[ProtoContract()]
public class Role_Pack
{
    /// <summary>
    /// In Role_Pack, maxMp, curMp, curEp and uuid are untagged. After deserialization maxMp keeps
    /// its initializer value 1, curMp and curEp are 0, and uuid is null. buffList starts as an
    /// empty list, so a pack with no buff entries yields an empty list rather than null.
    /// </summary>
    [ProtoMember(1)]
    public ushort posId;//该角色在阵营的0-7号位置
    [ProtoMember(2)]
    public string name;//角色名字
    [ProtoMember(3)]
    public string modelId;//模型id
    [ProtoMember(4)]
    public ushort type;//角色类型（区分主角，我的宠物，敌方宠物）
    [ProtoMember(5)]
    public int maxHp;//当前血量上限
    public int maxMp=1;//当前真气（魔法）上限
    [ProtoMember(6)]
    public int curHp;//当前血气
    public int curMp;//当前真气
    public int curEp;//当前斗气
    [ProtoMember(7)]
    public List<short> buffList = new List<short>();//role's buff id list
    public string uuid;
}
//角色获取或得去Buff包
[ProtoContract()]
public class BuffChange_Pack
{
    /// <summary>
    /// In BuffChange_Pack, isGet true means the buff at buffId is gained and false means it is
    /// lost, for the role at posId.
    /// </summary>
    [ProtoMember(1)]
    public ushort posId;//角色位置
    [ProtoMember(2)]
    public bool isGet;//获得或得去Buff
    [ProtoMember(3)]
    public short buffId;//角色获得或得去BuffId
}
//角色Buff效果包
[ProtoContract()]
public class BuffEffect_Pack
{
    /// <summary>
    /// In BuffEffect_Pack, only hp among the resource values is tagged; mp and ep stay 0 when
    /// received. buffChangeList can carry buff gains or losses attached to this effect.
    /// </summary>
    [ProtoMember(1)]
    public ushort posId;//角色位置
    [ProtoMember(2)]//buffid
    public short buffId;
    [ProtoMember(3)]//效果类型
    public byte effectType = 0;
    [ProtoMember(4)]//效果值
    public int effectValue;
    [ProtoMember(5)]//血量
    public int hp;
    public int mp;//魔法力
    public int ep;//体力
    [ProtoMember(6)]//buff变化
    public List<BuffChange_Pack> buffChangeList;
}
//技能状态改变包
public class SkillChange_Pack
{
    /// <summary>
    /// SkillChange_Pack has no ProtoContract and is reached only through an untagged list, so it
    /// never travels in a serialized round pack.
    /// </summary>
    public bool isGet;
    public int skillId;
}
//行动包
[ProtoContract()]
public class Action_Pack
{
    /// <summary>
    /// Action_Pack fields follow the action's order: buff effects before acting, the caster's HP
    /// change and HP, the target groups, buff effects after acting, then updated roles. mp, ep and
    /// the say lists are untagged.
    /// </summary>
    [ProtoMember(1)]
    public ushort posId;//角色位置
    [ProtoMember(2)]
    public int skillId;//使用的技能
    [ProtoMember(3)]
    public byte forbid;//角色无法行动，0表示正常，1表示被封禁，2表示降服状态改为保护该角色，3表示降服状态改为攻击
    public List<Say_Pack> sayList_preAction;//文字浮现包列表（行动开始前发送）
    [ProtoMember(4)]
    public List<BuffEffect_Pack> buffEffectList_preAction;//buff效果包列表，角色行动前执行，例如秘术转换造成的伤害血气下降的变化值
    [ProtoMember(5)]
    public int hpChange;//施法者血量改变值
    [ProtoMember(6)]
    public int hp;//施法者血量
    public int mp;//施法者魔法力
    public int ep;//施法者体力
    [ProtoMember(7)]
    public List<ActionTargets_Pack> targetLists;//目标角色包列表，注意：链锁技暂时只有一个ActionTargets_Pack，但其中有多个目标，之后累计连击，会有多个Action_Pack，如致命三击
    [ProtoMember(8)]
    public List<BuffEffect_Pack> buffEffectList_aftAction;//buff效果包列表，角色行动后执行
    [ProtoMember(9)]
    public List<Role_Pack> roleList_aftAction;//角色包列表（行动结束后发送）
    public List<Say_Pack> sayList_aftAction;//文字浮现包列表（行动结束后发送）
    /// <summary>
    /// Sets the scalar fields only; all lists stay null, and mp and ep are kept only in memory
    /// because they are untagged.
    /// </summary>
    public Action_Pack(ushort posId, int skillId, byte forbid, int hpChange, int hp, int mp, int ep)
    {
        this.posId = posId;
        this.skillId = skillId;
        this.forbid = forbid;
        this.hpChange = hpChange;
        this.hp = hp;
        this.mp = mp;
        this.ep = ep;
    }
    public Action_Pack()
    {

    }
}
//目标角色列表包
[ProtoContract()]
public class ActionTargets_Pack
{
    /// <summary>
    /// ActionTargets_Pack wraps one list of targets. Per the field note, a multi-target hit with
    /// too few targets is padded with the target at index 0, so duplicate entries are expected.
    /// </summary>
    [ProtoMember(1)]
    public List<ActionTarget_Pack> targetList;//注意：对多个目标造成伤害，数量不够时会用第0号目标补齐，客户端对于也会照常做出动作行为
}
//目标角色包
[ProtoContract()]
public class ActionTarget_Pack
{
    /// <summary>
    /// In ActionTarget_Pack, tags 1 to 16 cover position, hit flags, hitType, HP, buff changes and
    /// protection roles. mp, ep and sayList_onGet are untagged and keep defaults when received.
    /// </summary>
    [ProtoMember(1)]
    public ushort posId;//目标位置
    [ProtoMember(2)]
    public bool isDuck;//闪避
    [ProtoMember(3)]
    public bool isCrits;//暴击
    [ProtoMember(4)]
    public bool isDefence;//防御
    [ProtoMember(5)]
    public bool isDead;//死亡
    [ProtoMember(6)]
    public bool isTraceHit;//追击命中
    [ProtoMember(7)]
    public bool isBlock;//格挡
    [ProtoMember(8)]
    public bool nonTarget;//为真时表示非目标，不播放该目标收到效果时的音效
    [ProtoMember(9)]
    public byte hitType;//造成伤害类型，0：技能造成伤害 1：自动逃跑战斗检测持续伤害 2：角色死亡 3：Dot伤害类型
    [ProtoMember(10)]
    public int hpChange;//持续伤害及直接伤害的值
    [ProtoMember(11)]
    public int hp;
    public int mp;//魔法力
    public int ep;//体力
    [ProtoMember(12)]
    public bool getHp;//吸血偷袭类技能行动获得血气、魔法力时的特效
    [ProtoMember(13)]
    public List<BuffChange_Pack> buffChangeList_aftAction;//buff状态改变包列表
    [ProtoMember(14)]
    public List<BuffEffect_Pack> buffEffectList_onGet;//触发的buff效果包列表
    [ProtoMember(15)]
    public bool isProtected;//保护对象
    [ProtoMember(16)]
    public bool isProtecter;//保护者
    public List<Say_Pack> sayList_onGet;//文字浮现包列表（收到行动时发送）
    /// <summary>
    /// Covers only the most common fields. isTraceHit, isBlock, nonTarget, getHp, isProtected and
    /// isProtecter stay false, hitType stays 0 and the lists stay null.
    /// </summary>
    public ActionTarget_Pack(ushort posId, bool isDuck, bool isCrits, bool isDefence, bool isDead, int hpChange, int hp, int mp, int ep)
    {
        this.posId = posId;
        this.isDuck = isDuck;
        this.isCrits = isCrits;
        this.isDefence = isDefence;
        this.isDead = isDead;
        this.hpChange = hpChange;
        this.hp = hp;
        this.mp = mp;
        this.ep = ep;
    }

    public ActionTarget_Pack()
    {
    }
}
//文字浮现包
public class Say_Pack
{
    /// <summary>
    /// Say_Pack has no ProtoContract and appears only in untagged lists, so it exists only in
    /// memory and is never deserialized from a pack.
    /// </summary>
    public ushort posId;//角色位置
    public string sayStr;//浮现文字
    public byte activeTime;
}
