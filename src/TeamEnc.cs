/// <summary>
/// Sends team requests, one static method per action number between 2550 and 2576. Most methods
/// call FairylandNet.Send with a TeamDec handler. Recall, disband, follow, leave and the captain
/// application pass null instead. Invitation, the invitation answer and the captain vote go through
/// SendReplyAsync with no handler. Player ids travel as an int under UserId and team ids as a
/// string under TeamId. The exception is 2559, which uses the lower-case keys teamId and
/// inviteUserId.
/// </summary>
public class TeamEnc
{
    /// <summary>
    /// 【2550】
    /// </summary>
    public static void GetTeamList()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2550, TeamDec.OnGetTeamList, dicAdd);
    }

    /// <summary>
    /// 【2551】
    /// </summary>
    public static void GetAccept(int userId)
    {
        ActionParam dicAdd = new ActionParam();

        // Accept (2551) and refuse (2552) send the same single UserId field and differ only in
        // action number and handler.
        dicAdd["UserId"] = (int)userId;

        Global.GetInstance.FairylandNet.Send(2551, TeamDec.OnGetAccept, dicAdd);
    }

    /// <summary>
    /// 【2552】
    /// </summary>
    public static void GetRefuse(int userId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["UserId"] = (int)userId;

        Global.GetInstance.FairylandNet.Send(2552, TeamDec.OnGetRefuse, dicAdd);
    }

    /// <summary>
    /// 【2553】
    /// </summary>
    public static void GetClear()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2553, TeamDec.OnGetClear, dicAdd);
    }

    /// <summary>
    /// 【2555】
    /// </summary>
    public static void GetExit()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2555, TeamDec.OnGetExit, dicAdd);
    }

    /// <summary>
    /// 【2575】
    /// </summary>
    public static void CallBackTeam()
    {
        ActionParam dicAdd = new ActionParam();

        // No TeamDec handler is given for this reply; DisbandTeam below does the same.
        Global.GetInstance.FairylandNet.Send(2575, null, dicAdd);
    }

    /// <summary>
    /// 【2576】
    /// </summary>
    public static void DisbandTeam()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2576, null, dicAdd);
    }

    /// <summary>
    /// 【2556】
    /// </summary>
    public static void GetUpCaptain(int userId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["UserId"] = (int)userId;

        Global.GetInstance.FairylandNet.Send(2556, TeamDec.OnGetUpCaptain, dicAdd);
    }

    /// <summary>
    /// 【2557】
    /// </summary>
    public static void GetPleaseLeave(int userId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["UserId"] = (int)userId;

        Global.GetInstance.FairylandNet.Send(2557, TeamDec.OnGetPleaseLeave, dicAdd);
    }

    /// <summary>
    /// 【2558】
    /// </summary>
    public static void GetTeamInvite(int inviteUserId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["inviteUserId"] = (int)inviteUserId;

        // Uses SendReplyAsync instead of Send, with no handler; 2559 and 2572 are sent the same
        // way.
        Global.GetInstance.FairylandNet.SendReplyAsync(2558, null, dicAdd);
    }

    /// <summary>
    /// 【2559】
    /// </summary>
    public static void GetIsAcceptTeam(string teamId, int inviteUserId, byte agree)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["teamId"] = teamId;
        dicAdd["inviteUserId"] = inviteUserId;
        // agree is a byte code rather than a bool and is sent exactly as the caller gives it.
        dicAdd["agree"] = agree;

        Global.GetInstance.FairylandNet.SendReplyAsync(2559, null, dicAdd);
    }

    /// <summary>
    /// 【2561】
    /// </summary>
    public static void GetMatch(byte buildTeamId, byte applicantJob)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["BuildTeamId"] = (byte)buildTeamId;
        dicAdd["ApplicantJob"] = (byte)applicantJob;

        Global.GetInstance.FairylandNet.Send(2561, TeamDec.OnGetMatch, dicAdd);
    }

    /// <summary>
    /// 【2562】
    /// </summary>
    public static void GetAllTeamList()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2562, TeamDec.OnGetAllTeamList, dicAdd);
    }

    /// <summary>
    /// 【2563】
    /// </summary>
    public static void GetTeamMemberList(string teamId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["TeamId"] = teamId;

        // The team id goes as a string under TeamId; GetApply sends the same field on 2566.
        Global.GetInstance.FairylandNet.Send(2563, TeamDec.OnGetTeamMemberList, dicAdd);
    }

    /// <summary>
    /// 【2564】
    /// </summary>
    public static void GetMatchSelect()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2564, TeamDec.OnGetMatchSelect, dicAdd);
    }

    /// <summary>
    /// 【2565】
    /// </summary>
    public static void GetCancelMatch()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2565, TeamDec.OnGetCancelMatch, dicAdd);
    }

    /// <summary>
    /// 【2566】
    /// </summary>
    public static void GetApply(string teamId)
    {
        ActionParam dicAdd = new ActionParam();

        dicAdd["TeamId"] = teamId;

        Global.GetInstance.FairylandNet.Send(2566, TeamDec.OnGetApply, dicAdd);
    }

    /// <summary>
    /// 【2554】
    /// </summary>
    public static void FollowTeam()
    {
        ActionParam dicAdd = new ActionParam();
        // FollowTeam sends Follow 1 and LeaveTeam sends 2 on the same action 2554, so this value
        // alone tells the two requests apart.
        dicAdd["Follow"] = (byte)1;

        Global.GetInstance.FairylandNet.Send(2554, null, dicAdd);
    }

    /// <summary>
    /// 【2554】
    /// </summary>
    public static void LeaveTeam()
    {
        ActionParam dicAdd = new ActionParam();
        dicAdd["Follow"] = (byte)2;

        Global.GetInstance.FairylandNet.Send(2554, null, dicAdd);
    }


    /// <summary>
    /// 【2570】
    /// </summary>
    public static void ApplyUpCaptainTeam()
    {
        ActionParam dicAdd = new ActionParam();

        Global.GetInstance.FairylandNet.Send(2570, null, dicAdd);
    }

    /// <summary>
    /// 【2572】
    /// </summary>
    public static void IsAgreeUpCaptainTeam(byte isAgree)
    {
        ActionParam dicAdd = new ActionParam();
        // IsAgree is a byte code, passed through unchanged.
        dicAdd["IsAgree"] = (byte)isAgree;

        Global.GetInstance.FairylandNet.SendReplyAsync(2572, null, dicAdd);
    }

    /// <summary>
    /// 【2574】
    /// </summary>
    public static void JoinTeam(int userId)
    {
        ActionParam dicAdd = new ActionParam();

        // Sends the same UserId field as accept and refuse, but on 2574 with OnJoinTeam as the
        // handler.
        dicAdd["UserId"] = (int)userId;

        Global.GetInstance.FairylandNet.Send(2574, TeamDec.OnJoinTeam, dicAdd);
    }
}
