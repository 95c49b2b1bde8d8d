using UnityEngine;

public class TeacherEnc
{
    /// <summary>
    /// 【1302】 师徒响应(拜师，收徒)
    /// </summary>
    public static void SendResponse(uint uTargetRoleId, bool bAgree)
    {
        ActionParam dicAdd = new ActionParam();
        // The target role goes under "PupilRoleId" whether it is a master or a pupil.
        dicAdd["PupilRoleId"] = uTargetRoleId;
        dicAdd["Agree"] = bAgree;
        Global.GetInstance.FairylandNet.Send(1302, TeacherDec.OnResponse, dicAdd);
    }

    /// <summary>
    /// 【1305】 解除师徒关系响应(出徒，离开师门)
    /// </summary>
    public static void SendResponseBreak(uint uTargetRoleId, bool bAgree)
    {
        ActionParam dicAdd = new ActionParam();
        dicAdd["PupilRoleId"] = uTargetRoleId;
        dicAdd["Agree"] = bAgree;
        // The reply carries no agree flag, and a refusal leaves the tie and its title as they are,
        // so only an agreement's reply goes on to the handler that reports the break.
        Global.GetInstance.FairylandNet.Send(1305, actionResult =>
        {
            if (bAgree)
                TeacherDec.OnResponseBreak(actionResult);
        }, dicAdd);
    }

    /// <summary>
    /// 【1303】 获取师徒信息
    /// </summary>
    public static void GetInfo()
    {
        // This call uses the Send overload with no ActionParam, so nothing is added to the
        // request.
        Global.GetInstance.FairylandNet.Send(1303, TeacherDec.OnGetInfo);
    }
}
