/*
 * Handles server responses for team features. Each static handler takes an ActionResult and
 * returns early when it is null. It then does one of three things: unpacks fields into TeamInfo
 * lists for the "Team" scene layer, shows a prompt through GameBase, or asks for a fresh list
 * through TeamEnc.GetTeamList. OnGetTeamList is the central refresh. It rebuilds the member and
 * apply lists and updates the shared Global.GetInstance.Fairyland state: captain, follow, in-team,
 * team id and voice. The handlers for follow, captain promotion, removal, accepted invites and
 * disbanding all lead back to that refresh. The TeamLayer is looked up on every call and updated
 * only if it currently exists, so global state still changes while the panel is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 组队
/// </summary>
public class TeamDec
{
    /// <summary>
    /// 获取队伍列表
    /// </summary>
    public static void OnGetTeamList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // home is the shared player state; every flag set below lives on it and is read by other
        // handlers and by TeamEnc callers.
        GlobalHome home = Global.GetInstance.Fairyland;
        List<TeamInfo> teams = new List<TeamInfo>();
        // Reset before the loop so IsCaptain ends true only if a captain-flagged entry in this
        // response matches RoleId; otherwise a value from an earlier team would remain.
        home.IsCaptain = false;
        var argRoleList = (ActionResult[])actionResult["TeamList"];
        for (int i = 0; i < argRoleList.Length; i++)
        {
            TeamInfo member = new TeamInfo();
            member.id = (int)argRoleList[i]["userId"];
            member.name = (string)argRoleList[i]["Name"];
            member.level = (short)argRoleList[i]["Level"];
            // IsOnline packs two values: the low four bits are the online status and any nonzero
            // upper four bits mark the captain. Example: 0x11 (17) gives isOnline 1 and isCaptain
            // true; 0x01 gives isOnline 1 and isCaptain false.
            member.isOnline = (byte )((byte)argRoleList[i]["IsOnline"] & 15);
            member.isCaptain = ((byte)argRoleList[i]["IsOnline"] >> 4 ) == 0 ? false : true;
            member.modeId = (byte)argRoleList[i]["ModeId"];
            member.mapType = (byte)argRoleList[i]["MapType"];
            member.mapID = (int)argRoleList[i]["MapId"];
            teams.Add(member);

            //添加队长标识
            if (member.isCaptain)
            {
                // If several entries carry the captain bit, the last one wins; if none does,
                // TeamCaptainId keeps its previous value.
                home.TeamCaptainId = member.id;
                if (member.id == home.RoleId) //自己是队长
                {
                    home.IsCaptain = true;
                }
            }
        }

        //申请列表，只有队长有
        List<TeamInfo> teamApply = new List<TeamInfo>();
        // ApplyList is read only when this player is captain; for everyone else teamApply stays
        // empty and the key is never accessed.
        if (home.IsCaptain)
        {
            var argApplyList = (ActionResult[])actionResult["ApplyList"];
            for (int i = 0; i < argApplyList.Length; i++)
            {
                TeamInfo member = new TeamInfo();
                member.id = (int)argApplyList[i]["userId"];
                member.name = (string)argApplyList[i]["Name"];
                member.level = (short)argApplyList[i]["Level"];
                // Apply entries store IsOnline unmasked and leave isCaptain, mapType and mapID at
                // their defaults.
                member.isOnline = (byte)argApplyList[i]["IsOnline"];
                member.modeId = (byte)argApplyList[i]["ModeId"];
                teamApply.Add(member);
            }
        }

        //队伍列表排序  队长 在先 在线在先
        var ombineMembs = teams.OrderBy(a => !a.isCaptain).ThenByDescending(a => a.isOnline).ToList();
        // OrderBy on !isCaptain puts the captain first (false sorts before true), then higher
        // isOnline values. ToList must run before Clear, because the deferred query reads from
        // teams itself; the sorted order is copied back so TeamChat and the layer both see it.
        teams.Clear();
        teams.AddRange(ombineMembs);

        //队伍跟随处理
        var argFollowList = (ActionResult[])actionResult["FollowList"];
        // Reset each time so IsFollowTeam ends true only when this player's id appears in
        // FollowList and the player is not the captain.
        home.IsFollowTeam = false;
        foreach (TeamInfo tm in teams)
        {
            tm.isFollow = false;
            // Linear scan of FollowList per member; the break stops at the first matching userId.
            for (int i = 0; i < argFollowList.Length; i++)
            {
                if (tm.id == (int)argFollowList[i]["userId"])
                {
                    tm.isFollow = true;
                    if (tm.id == home.RoleId && !tm.isCaptain)
                    {
                        home.IsFollowTeam = true;
                        // While following the team, any automatic movement in progress is stopped.
                        RoleController.GetInstance.StopAutomove();
                    }
                    break;
                }
            }
        }
        
        // b_need marks that this response moved the player from not-in-team to in-team; it is read
        // in the NeedFollowTeam branch at the end.
        bool b_need = false;
        //在队伍中且成员数为0，更新数据，关闭语音
        if (teams.Count == 0)
        {
            // An empty list while IsInTeam is set means the player is no longer in a team: the
            // flag is cleared, voice is left and TeamId is nulled. A voice failure is only logged;
            // the state is cleared anyway.
            if (home.IsInTeam)
            {
                home.IsInTeam = false;
                if (!GameEnvironment.GetInstance.QuitTeamVoice())
                {
                    Debug.LogWarning("退出队伍语音聊天失败");
                }
                home.TeamId = null;
            }
        }
        //不在队伍中，但获取到了数据，更新数据
        else if (!home.IsInTeam)
        {
            // Entering a team: TeamId is taken from this response and asserted non-empty because
            // team voice depends on it. Voice is joined only if IsJoinTeamVoice is set, and a
            // failure shows a message but leaves IsInTeam true. When already in a team with a
            // non-empty list, neither branch runs and TeamId is not re-read.
            b_need = true;
            home.IsInTeam = true;
            home.TeamId = (string)actionResult["TeamId"];
            Debug.Assert(!string.IsNullOrEmpty(Global.GetInstance.Fairyland.TeamId), "队伍ID有问题，将导致队伍实时语音失效");
            if(home.IsJoinTeamVoice && !GameEnvironment.GetInstance.JoinTeamVoice())//加入队伍语音聊天
            {
                GameBase.Msg("加入队伍语音聊天失败", "Join team voice chat failed");
            }
        }



        // TeamChat receives the sorted list with follow flags already set.
        home.TeamChat(teams);

        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.UpdateTeamPanel(teams, teamApply);
        }

        // Runs on every non-null refresh, whether or not the Team layer is open.
        UserloginDec.CallBackMessageAction();

        // NeedFollowTeam is a one-shot request: it is cleared before AutoFollowTeam(true), so one
        // set flag causes one auto-follow on the next refresh.
        if (home.NeedFollowTeam)
        {
            home.NeedFollowTeam = false;
            home.AutoFollowTeam(true);
            if (!b_need && home.IsJoinTeamVoice)
            {
                home.IsJoinTeamVoice = true;
            }
        }
    }

    /// <summary>
    /// 获取接受
    /// </summary>
    public static void OnGetAccept(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取接受信息失败");
            return;
        }
        //关闭界面并读取数据  具体使用选择队伍界面
        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            // Accepting an application only notifies the open Team layer; member data arrives
            // through a separate list refresh.
            layer.AcceptSuccess();
        }
    }

    /// <summary>
    /// 获取拒绝
    /// </summary>
    public static void OnGetRefuse(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取拒绝信息失败");
            return;
        }
        //关闭界面并读取数据  具体使用选择队伍界面
        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.RefuseSuccess();
        }
    }

    /// <summary>
    /// 获取清空
    /// </summary>
    public static void OnGetClear(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取清空信息失败");
            return;
        }
        //关闭界面并读取数据  具体使用选择队伍界面
        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            // Uses the same layer callback as OnGetRefuse.
            layer.RefuseSuccess();
        }
    }

    /// <summary>
    /// 队伍跟随
    /// </summary>
    public static void OnGetFollow(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取跟随队长信息失败");
            return;
        }

        // The follow response's fields are not read; a new team list is requested instead, so
        // isFollow and IsFollowTeam come from the server's next list.
        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// 退出队伍
    /// </summary>
    public static void OnGetExit(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取退出队伍信息失败");
            return;
        }

        //关闭界面并读取数据  具体使用选择队伍界面
        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.ExiteSuccess();
        }
    }

    /// <summary>
    /// 升为队长
    /// </summary>
    public static void OnGetUpCaptain(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取升为队长信息失败");
            return;
        }

        // Promotion is reflected by re-requesting the list, which recomputes IsCaptain and
        // TeamCaptainId.
        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// 请离队伍
    /// </summary>
    public static void OnGetPleaseLeave(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取请离队伍信息失败");
            return;
        }

        TeamEnc.GetTeamList();
    }

    /// <summary>
    /// 邀请玩家组队
    /// </summary>
    public static void OnGetTeamInvite(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取邀请玩家组队信息失败");
            return;
        }

        string inviter = (string)actionResult["UserName"];
        string teamID = (string)actionResult["TeamId"];
        int inviterID = (int)actionResult["InviteUserId"];//invite id

        // Invites from a player on the block list (FindBlackByID returns non-null) are dropped
        // with only a log line, and no accept or refuse is sent back.
        var sb = Global.GetInstance.Fairyland.FindBlackByID((uint)inviterID);
        if (sb != null)
        {
            Debug.Log("[[[被屏蔽对象]]]");
            return;
        }

        var question = GameEnvironment.GetInstance.GetSceneLayerController<QuestionLayer>("Question");
        // If a Question layer is already open, the player gets only a notice and no accept or
        // refuse prompt, so no answer is sent for this invite.
        if (question != null)
        {
            GameBase.Msg(string.Format("{0}邀请你加入队伍", inviter), string.Format("{0} invites you to join the team", inviter));
        }
        else
        {
            // The three exits map to the third argument of GetIsAcceptTeam: Agree sends 1, while
            // Refuse and destroying the dialog both send 2. teamID and inviterID are captured by
            // the lambdas and sent unchanged.
            GameBase.CreateMakeSelect((layer) =>
            {
                layer.SetContent (string.Format("{0}邀请你加入队伍，是否同意？", inviter)
                , string.Format("{0} invites you to join the team, do you agree?", inviter));
                layer.SetType(1);
                layer.AddOption("同意", () =>
                {
                    TeamEnc.GetIsAcceptTeam(teamID, inviterID, 1);
                }, 0, "Agree");
                layer.AddOption("拒绝", () =>
                {
                    TeamEnc.GetIsAcceptTeam(teamID, inviterID, 2);
                }, 0, "Refuse");
                layer.DestroyCallback = () => {
                    TeamEnc.GetIsAcceptTeam(teamID, inviterID, 2);
                };
            });
        }

    }

    /// <summary>
    /// 获取是否同意组队邀请
    /// </summary>
    public static void OnGetIsAcceptTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取是否同意组队邀请信息失败");
            return;
        }

        // Any Agree value other than 1 is treated as a refusal.
        byte isAble = (byte)actionResult["Agree"];
        string invitee = (string)actionResult["RoleName"];
        // Responses naming this player's own RoleName are ignored. Only another player's
        // acceptance triggers a list refresh; a refusal only shows a message.
        if (Global.GetInstance.Fairyland.RoleName != invitee)
        {
            if (isAble == 1)
            {
                GameBase.Msg(string.Format("{0}接受了邀请", invitee), string.Format("{0} accepted the invitation", invitee));
                TeamEnc.GetTeamList();
            }
            else
            {
                GameBase.Msg(string.Format("{0}拒绝了邀请", invitee), string.Format("{0} refused the invitation", invitee));
            }
        }
    }

    /// <summary>
    /// 队伍匹配
    /// </summary>
    public static void OnGetMatch(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取组队匹配信息失败");
            return;
        }

        //关闭界面并读取数据  具体使用选择队伍界面
        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.MatchSuccess();
        }
    }

    /// <summary>
    /// 获取所有队伍列表
    /// </summary>
    public static void OnGetAllTeamList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取所有队伍列表信息失败");
            return;
        }

        List<TeamInfo> members = new List<TeamInfo>();
        // Keys are case-sensitive; this response uses "Teamlist", not "TeamList".
        var argTeamMembList = (ActionResult[])actionResult["Teamlist"];
        for (int i = 0; i < argTeamMembList.Length; i++)
        {
            TeamInfo member = new TeamInfo();
            member.teamId = argTeamMembList[i]["TeamId"].ToString();
            // The BuildTeamId byte is stored in the mapID field of TeamInfo for this list.
            member.mapID = (byte)argTeamMembList[i]["BuildTeamId"];
            // The top three bits of Num hold the member count. Example: 0x80 (128) >> 5 = 4 is
            // kept; 0xA0 (160) >> 5 = 5 is left out. Only teams with fewer than five members are
            // listed.
            member.Number = (byte)((byte)argTeamMembList[i]["Num"] >> 5);
            member.name = argTeamMembList[i]["RoleName"].ToString();
            member.level = (ushort)argTeamMembList[i]["RoleLv"];
            // The boxed value is unboxed as ushort first, because unboxing straight to byte would
            // throw InvalidCastException; the byte cast then keeps only the low eight bits.
            member.modeId = (byte)(ushort)argTeamMembList[i]["ModeId"];
            if (member.Number < 5)
            {
                members.Add(member);
            }
        }



        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            // Fills only the team half of the center panel; OnGetApplyList passes the lists the
            // other way round.
            layer.UpdateCenter(members, new List<TeamInfo>());
        }
    }

    /// <summary>
    /// 获取队伍成员信息
    /// </summary>
    public static void OnGetTeamMemberList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取队伍成员信息失败");
            return;
        }

        List<TeamInfo> members = new List<TeamInfo>();
        var argRoleList = (ActionResult[])actionResult["TeamMemberList"];
        // IsCaptain is reset here as in OnGetTeamList. In this response any nonzero IsLeader byte
        // marks the leader.
        Global.GetInstance.Fairyland.IsCaptain = false;
        for (int i = 0; i < argRoleList.Length; i++)
        {
            TeamInfo member = new TeamInfo();
            member.name = argRoleList[i]["RoleName"].ToString();
            member.level = (ushort)argRoleList[i]["RoleLv"];
            member.isCaptain = ((byte)argRoleList[i]["IsLeader"] == 0 ) ? false : true;
            member.modeId = (byte)(ushort)argRoleList[i]["ModeId"];
            members.Add(member);
            //添加队长标识
            if (member.isCaptain)
            {
                Global.GetInstance.Fairyland.TeamCaptainId = member.id;
                if (member.id == Global.GetInstance.Fairyland.RoleId) //自己是队长
                {
                    Global.GetInstance.Fairyland.IsCaptain = true;
                }
            }
        }

        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.UpdateLeft(members);
        }
    }

    /// <summary>
    /// 获取匹配筛选信息
    /// </summary>
    public static void OnGetMatchSelect(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取匹配筛选信息失败");
            return;
        }

        byte tId = (byte)actionResult["BuildTeamId"];
        // Only an exact 1 counts as true for ApplicantJob and IsMatch; every other byte value is
        // false.
        bool masterProfession = ((byte)actionResult["ApplicantJob"]
                == 1) ? true : false;
        bool isMatch = ((byte)actionResult["IsMatch"] == 1) ? true : false;

        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.UpdateRight(tId, masterProfession, isMatch);
        }
    }

    /// <summary>
    /// 获取取消匹配信息
    /// </summary>
    public static void OnGetCancelMatch(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取取消匹配信息失败");
            return;
        }

        //关闭界面并读取数据  具体使用选择队伍界面
        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            // Cancelling a match uses the same layer callback as a successful match.
            layer.MatchSuccess();
        }
    }

    /// <summary>
    /// 获取申请入队伍信息
    /// </summary>
    public static void OnGetApply(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取申请入队伍信息失败");
            return;
        }

        GameBase.Msg("已提交申请", "Application submitted");
    }

    /// <summary>
    /// 获取组队申请列表
    /// </summary>
    public static void OnGetApplyList(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取组队申请列表失败");
            return;
        }

        List<TeamInfo> members = new List<TeamInfo>();
        var argApplyList = (ActionResult[])actionResult["ApplyList"];
        for (int i = 0; i < argApplyList.Length; i++)
        {
            TeamInfo member = new TeamInfo();
            member.id = (int)argApplyList[i]["userId"];
            member.name = (string)argApplyList[i]["Name"];
            member.level = (short)argApplyList[i]["Level"];
            member.isOnline = (byte)argApplyList[i]["IsOnline"];
            // Same two-step unbox as in OnGetAllTeamList: ushort first, then narrowed to byte.
            member.modeId = (byte)(ushort)argApplyList[i]["ModeId"];
            members.Add(member);
        }

        TeamLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<TeamLayer>("Team");
        if (layer != null)
        {
            layer.UpdateCenter(new List<TeamInfo>(), members);
        }
    }

    /// <summary>
    /// 申请升为队长
    /// </summary>
    public static void OnApplyUpCaptainTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取申请升为队长信息失败");
            return;
        }

        GameBase.Msg("已提交申请", "Application submitted");
    }

    /// <summary>
    /// 队伍成员申请升为队长的通知
    /// </summary>
    public static void OnApplyUpCaptainNoticeTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取申请升为队长通知信息失败");
            return;
        }

        // Content is shown as the applicant in the prompt. Confirming sends 1 to
        // IsAgreeUpCaptainTeam and cancelling sends 0.
        GameBase.CreateMakeSure(string.Format("队员{0}申请成为队长，你确定要同意吗？", (string)actionResult["Content"]),
            () => { TeamEnc.IsAgreeUpCaptainTeam(1); },
            () => { TeamEnc.IsAgreeUpCaptainTeam(0); },
            string.Format("Team member {0} is applying to become the team captain. Are you sure you want to agree?", (string)actionResult["Content"]));
    }

    /// <summary>
    /// 是否同意申请升为队长
    /// </summary>
    public static void OnIsAgreeUpCaptainTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            Debug.Log("获取是否同意申请升为队长信息失败");
            return;
        }
        // The message always reports a rejection and uses Content as the name; no other field of
        // the response is read.
        string content = actionResult["Content"].ToString();
        GameBase.Msg(string.Format("{0}拒绝您申请成为队长的请求", content), string.Format("{0} has rejected your request to apply to become the team leader", content));
    }

    /// <summary>
    /// 加入队伍
    /// </summary>    
    public static void OnJoinTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        GameBase.Msg("加入队伍成功", "Successfully joined the team");
    }

    /// <summary>
    /// 队长召唤归队
    /// </summary>
    public static void OnCallBackTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // The leader's map is stored before the prompt opens, whatever the player answers.
        Global.GetInstance.Fairyland.UpdateTeamLeaderMapInfo(
            (byte)actionResult["MapType"],
            (int)actionResult["MapId"]);

        GameBase.CreateMakeSelect(layer =>
        {
            layer.SetType(1);
            layer.SetContent("队长召唤你回到队伍，是否马上回到队伍？", "The team leader has summoned you to return to the team. Would you like to return to the team immediately?");
            UnityAction confirm = () =>
            {
                Global.GetInstance.Fairyland.AutoFollowTeam(true);
            };
            // Only "回到队伍" has an action; "暂不归队" passes null and just closes.
            layer.AddOption("回到队伍", confirm, 0, "Return to the team");
            layer.AddOption("暂不归队", null, 0, "Temporarily not return");
            // The timer gets the same confirm action as the return option, so both the timeout
            // path and choosing to return call AutoFollowTeam(true).
            layer.SetOverTimer(15f, confirm);
        });
    }

    /// <summary>
    /// 队伍解散
    /// </summary>
    public static void OnDisbandTeam(ActionResult actionResult)
    {
        if (actionResult == null)
        {
            return;
        }
        // A system line is posted to the team chat in the active language. The list is then
        // refreshed; if the server returns an empty list, OnGetTeamList clears IsInTeam and leaves
        // team voice.
        Global.GetInstance.Fairyland.MakeTeamVoicePackage(0, PlatformAdaptManage.GetInstance.UseEnglish ?
            "The team has disbanded" : "队伍解散了", DateTime.Now.ToString(), 1, LanguageData.GetInstance.GetDes(737));
        TeamEnc.GetTeamList();
    }
}
